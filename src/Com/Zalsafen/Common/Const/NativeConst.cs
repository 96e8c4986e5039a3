namespace Com.Zalsafen.Common.Const
{
	/// <summary>
	/// 原生常量
	/// </summary>
	public class NativeConst : BaseConst
	{
		/// <summary>
		/// 原生默认参数
		/// </summary>
		public static string[] NATIVE_DFT_PARAM                = { };
		/// <summary>
		/// 原生对应的unity object
		/// </summary>
		public const string NATIVE_TO_UNITY_OBJ                = "Global";
		/// <summary>
		/// 原生对应的unity method
		/// </summary>
		public const string NATIVE_TO_UNITY_METHOD             = "NativeCallBack";
		
		/// <summary>
		/// 设置 GG 支付 存放文件名
		/// </summary>
		public static string JAVA_PAY_SAVE_FILE_GG_NAME        = "gg_pay_1";
		
		/// <summary>
		/// 讯飞语音 平台名
		/// </summary>
		public const string PLAT_IFLYTECK                      = "android_iflytek";
		
		
		 // 登录  =========================================begin
		public static string LOGIN_TYPE                        = "login_type";
		/// <summary>
		/// LOGIN_TYPE and its values are static fields, not const, so they can be reassigned at run
		/// time and cannot serve as case labels in a switch. Compare them with == or Equals
		/// instead. The values are the strings "1" to "4", not integers.
		/// </summary>
		public static string LOGIN_TYPE_GAME_CENTER            = "1";
		public static string LOGIN_TYPE_STAND_ALONE            = "2";
		public static string LOGIN_TYPE_LOGIN                  = "3";
		public static string LOGIN_TYPE_SWITCH_ACCOUNT         = "4";        // 登录  =========================================end
	
		/// <summary>
		/// 原生方法 {method:method_name,param:method_param}
		/// </summary>
		public const string KEY_METHOD                         = "method";
		/// <summary>
		/// A native call is a JSON object of the form {method: name, param: value}, built with
		/// KEY_METHOD and KEY_PARAM. The four PLAT_NATIVE_METHOD names below differ only in whether
		/// a result is returned and whether the parameter is JSON. Replies come back to the Unity
		/// object named by NATIVE_TO_UNITY_OBJ through NATIVE_TO_UNITY_METHOD, so those two must
		/// stay in step with the scene object and script method names.
		/// </summary>
		public const string KEY_PARAM                          = "param";

		// 调用原生方法的方法名 void
		public const string PLAT_NATIVE_METHOD_VOID            = "callNative";

		// 调用原生方法的方法名 ret
		public const string PLAT_NATIVE_METHOD_RET             = "callNativeRet";

		// 调用原生方法的方法名 void json
		public const string PLAT_NATIVE_METHOD_JSON_VOID       = "callNativeJSON";

		// 调用原生方法的方法名 ret json
		public const string PLAT_NATIVE_METHOD_JSON_RET        = "callNativeJSONRet";

		// 方法名定义开始
		/// <summary>
		/// void test原生方法名
		/// </summary>
		public const string METHOD_TEST                        = "test";
		
		/// <summary>
		/// void void初始化原生方法名
		/// </summary>
		public const string METHOD_INIT                        = "init";
		
		/// <summary>
		/// 返回  string 获取照片方法名
		/// </summary>
		public const string METHOD_GET_PHOTO                   = "getPhoto";
		/// <summary>
		/// 返回  string 获取 miei 方法名
		/// </summary>
		public const string METHOD_GET_MIEI                    = "getMiei";
		/// <summary>
		/// 返回  string 获取系统默认语言方法名
		/// </summary>
		public const string METHOD_GET_SYS_LANGUAGE            = "getSysLanguage";
		/// <summary>
		/// 返回  string 获取用户菜单信息
		/// </summary>
		public const string METHOD_USER_INFO                   = "userInfo";
		/// <summary>
		/// 返回  string 获取系统是否装载sdcard 
		/// </summary>
		public const string METHOD_HAS_SDCARD                  = "hasSDCard";
		/// <summary>
		///  void 原生支付方法
		/// </summary>
		public const string METHOD_PAY                         = "pay";
		/// <summary>
		/// void 内购支付方法
		/// </summary>
		public const string METHOD_BUY                         = "buy";
		/// <summary>
		/// void android平台用于选择支付方式 AliPay : alipay WeChat : wechat
		/// </summary>
		public const string METHOD_PAY_CHOOSE                  = "payChoose";
		/// <summary>
		/// void 设置 gg 支付保存的文件名
		/// </summary>
		public const string METHOD_SET_PAY_SAVE_FILE           = "setPaySaveFile";
		/// <summary>
		/// 返回  string 获取系统版本号
		/// </summary>
		public const string METHOD_GET_SYS_VER                 = "getSysVer";
		
		/// <summary>
		///  void （保存到相册的截屏图片）
		/// </summary>
		public const string METHOD_SAVE_TO_ALBUM               = "saveToAblum";
		
		// 换取token
		public const string METHOD_GET_TOKEN                   = "getToken";
		// 通讯层对应的 token 刷新页面
		public const string METHOD_FRESH_PAGE                  = "freshPage";
		// 登录
		public const string METHOD_LOGIN                       = "login";
		// 登出
		public const string METHOD_LOGOUT                      = "logout";
		/// <summary>
		/// 恢复背景音乐
		/// </summary>
		public const string METHOD_RECOVER_MUSIC               = "recoverMusic";
		// 浏览器
		public const string METHOD_OPEN_URL                    = "openURL";
		// 退出游戏
		public const string METHOD_EXIT                        = "exit";
		// 账户自动登录
		public const string METHOD_AUTOLOGIN                   = "autoLogin";
		// 切换账户
		public const string METHOD_SWITCH_ACCOUNT              = "switchAccount";
		/// <summary>
		/// 平台切换账户
		/// </summary>
		public const string METHOD_PLAT_SWITCH_ACCOUNT         = "platSwitchAccount";
		
		// 验证token
		public const string METHOD_IS_TOKEN_VALID              = "isTokenValid";
		// 平台退出游戏
		public const string METHOD_PLAT_EXIT                   = "platExit";
		// 检查cookie
		public const string METHOD_CHECK_COOKIE                = "checkCookie";
		
		/// <summary>
		/// 刷新元宝
		/// </summary>
		public const string METHOD_FRESH_MONEY                 = "fresh_money";
		
		/// <summary>
		/// 低版本IOS/android回调
		/// </summary>
		public const string METHOD_MAIL_SMS                    = "mail_sms";

		// sm  smartfox
		/// <summary>
		/// smart 连接
		/// </summary>
		public const string METHOD_SMART_CONNECT               = "sm_connect";
		/// <summary>
		/// smart 登陆
		/// </summary>
		public const string METHOD_SMART_LOGIN                 = "sm_login";
		/// <summary>
		/// The sm_ methods carry SmartFox requests through the native layer. The parameter keys
		/// below go with them: SMART_IP and SMART_PORT for connecting, and SMART_LOGIN_NAME,
		/// SMART_LOGIN_pwd and SMART_ZONE for login.
		/// </summary>
		public const string METHOD_SMART_JOIN_ROOM             = "sm_join_room";
		public const string METHOD_SMART_EXTENSION             = "sm_extension";
		public const string METHOD_SMART_EXIT_ROOM             = "sm_exit_room";
		public const string METHOD_SMART_DISCONNECT            = "sm_disconnect";

		// ip
		public const string SMART_IP                           = "ip";
		// port
		public const string SMART_PORT                         = "port";
		
		// login name
		public const string SMART_LOGIN_NAME                   = "login_name";
		// login pwd
		public const string SMART_LOGIN_pwd                    = "login_pwd";
		// zone
		public const string SMART_ZONE                         = "zone";
		
		// 语音助手
		/// <summary>
		/// 开启语音合成
		/// </summary>
		public const string METHOD_OPEN_SYNTHESIZER            = "showSpeechSynthesizer";
		/// <summary>
		/// 开启语音识别
		/// </summary>
		public const string METHOD_OPEN_LISTENER               = "OpenListener";
		/// <summary>
		/// 本地语音
		/// </summary>
		public const string METHOD_READ_RECORD                 = "readRecord";
		/// <summary>
		/// 停止讯飞语音合成
		/// </summary>
		public const string METHOD_CLOSE_SPEECK                = "closeSpeeck";
		/// <summary>
		/// 取消讯飞语音合成
		/// </summary>
		public const string METHOD_CANCEL_SPEECK               = "cancelSpeeck";
		/// <summary>
		/// ios语音
		/// </summary>
		public const string METHOD_SPEECH_SYNTHESIZER          = "SpeechSynthesizer";
		
		/// <summary>
		/// The SD card check answers with the string "true" or "false", so it is matched against
		/// HAS_SDCARD_TRUE and HAS_SDCARD_FLASE rather than parsed as a bool. The PAY_TYPE codes
		/// are strings from "1" to "13", while the PAY_CHOOSE values are ints from 0 to 5, and the
		/// two numberings differ. For example, Alipay is PAY_TYPE "1" but PAY_CHOOSE 0, and WeChat
		/// is "13" but 1.
		/// </summary>
		public const string METHOD_SUBMIT_INFO					  		="submitInfo";
		
		/// <summary>
		/// 展示GameCenter
		/// </summary>
		public const string METHOD_SHOW_GAME_CENTER           = "showGameCenter";
		
		/// <summary>
		/// 常量：当前平台
		/// </summary>
		public const string PLATE                              = "plate";
		//  是否装载sd卡
		public const string HAS_SDCARD_TRUE                    = "true";
		//  没有装载sd卡
		public const string HAS_SDCARD_FLASE                   = "false";

		
		/*
		 * 支持支付方式
		 */
		// 支付类型 
		public const string PAY_TYPE                           = "pay_type";
		//  支付类型 - 支付宝
		public const string PAY_TYPE_ALI                       = "1";
		//  支付类型 - GG
		public const string PAY_TYPE_GG                        = "2";
		//  支付类型 - iphone
		public const string PAY_TYPE_IPHONE                    = "3";
		//  支付类型 - 银联
		public const string PAY_TYPE_YL                        = "4";
		//  支付类型 - 支付宝||银联
		public const string PAY_TYPE_CHOOSE_ALI_YL             = "5";
		//  支付类型 - 平安
		public const string PAY_TYPE_PINGAN                    = "6";
		//  支付类型 - web 扣款
		public const string PAY_TYPE_WEB_QQ                    = "7";

		/// <summary>
		/// 支付类型 - QQ平台支付
		/// </summary>
		public const string PAY_TYPE_PLAT_PLUGIN               = "8";
		//  支付类型 - web qq扣款
		public const string PAY_TYPE_WEB_QQ_PAY                = "9";
		//  支付类型 - 移动
		public const string PAY_TYPE_YI_DONG                   = "10";
		//  支付类型 - 电信
		public const string PAY_TYPE_DIAN_XIN                  = "11";
		//  支付类型 - 联通
		public const string PAY_TYPE_UNICOM                    = "12";
		//  支付类型 - 微信 图片流
		public const string PAY_TYPE_WEI_XIN                   = "13";
		
		// 常量 - 发送参数 支付路径
		public const string FILE_PATH                          = "file_path";
		// 常量 - 发送参数 支付存储数据
		public const string FILE_PARAM                         = "file_param";

		// 常量 - choose
		public const string PAY_CHOOSE                         = "choose";
		//  支付类型 - 支付宝
		public const int PAY_CHOOSE_ALI                        = 0;
		//  支付类型 - 微信
		public const int PAY_CHOOSE_WEI_XIN                    = 1;
		//  支付类型 - 银联
		public const int PAY_CHOOSE_YL                         = 2;
		//  支付类型 - 移动
		public const int PAY_CHOOSE_YI_DONG                    = 3;
		//  支付类型 - 电信
		public const int PAY_CHOOSE_DIAN_XIN                   = 4;
		//  支付类型 - 联通
		public const int PAY_CHOOSE_UNICOM                     = 5;
		
		// 苹果支付signature
		public const string PAY_SIGNATURE                      = "signature";
		// 苹果支付signedData
		public const string PAY_SIGNED_DATA                    = "signed_data";
		// 苹果支付 支付成功
		public const string PAY_SUCCESS                        = "pay_success";
		
		//  value 的token
		public const string TOKEN                              = "token";
		//  value 的 our_user_id
		public const string PLAT_ID                            = "plat_id";
		// 订单号 util生成的每次换取token的值
		public const string ORDER_ID                           = "order_id";
		//  value 的time
		public const string TIMESTAMP                          = "timestamp";
		//  value 的user_login_name
		public const string USER_NAME                          = "user_name";
		//  value 的sdk_key
		public const string API_KEY                            = "api_key";
		//  cm anysdk 非channel渠道号
		public const string CM_FLAG                            = "cm_flag";
    // cm anysdk natflag默认渠道id
		public const string NATFLAG                            = "natflag";
		// value 签名
		public const string SIGN                               = "sign";
		// 服务器地址
		public const string PAY_SERVER                         = "pay_server";

		/// <summary>
		/// Several keys below share a string with another constant. TIME_STAMP and TIMESTAMP are
		/// both "timestamp", and RECOVER_MUSIC equals METHOD_RECOVER_MUSIC. DATA is "vivo_data"
		/// here but has other values in LoginConst, CookieConst and HandShakeConst. The WeChat keys
		/// mix styles: "appid" and "partnerid" have no underscore, while "prepay_id" and
		/// "nonce_str" do. Keep every string exactly as written.
		/// </summary>
		public const string HTTP_SERVER                        = "http_server";

		// 角色信息
		// 开启debug模式
		public const string DEBUG                              = "debug";
		// 角色 等级
		public const string LEVEL                              = "level";
		// 角色 性别
		public const string GENDER                             = "gender";
		// 宽
		public const string WIDTH                              = "width";
		// 高
		public const string HEIGHT                             = "height";
		// 道具名称
		public const string ITEM_NAME                          = "item_name";
		// 道具描述
		public const string ITEM_DES                           = "item_des";
		// 道具价格
		public const string PRICE                              = "price";
		// 系统默认语言
		public const string SYSTEM_LANGUAGE                    = "sysLanguage";
		// 是否装载sd卡
		public const string HAS_SDCARD                         = "hasSDCard";
		// 请求时间
		public const string REQ_TIME                           = "req_time";
		// 加密key
		public const string SOUND_KEY                          = "sound_key";
		// 保存路径
		public const string SAVE_PATH                          = "save_path";
		// 苹果产品id
		public const string PRODUCT_ID                         = "product_id";
		
		// show_window
		// 标题
		public const string TITLE                              = "title";
		// 内容
		public const string CONTENT                            = "content";
		// 选项
		public const string OPTIONS                            = "options";
		// ok txt
		public const string TXT_OK                             = "txt_ok";
		// cancel txt
		public const string TXT_CANCEL                         = "txt_cancel";
		// 网银支付的txt
		public const string TXT_RESET                          = "txt_reset";

		// 内购支付URL
		public const string PAY_URL                            = "pay_url";

		// 微信支付  ==============begin
		// 开放平台注册的app_id
		public const string APP_ID                             = "appid";
		// 商户的partner_id
		public const string PARTNER_ID                         = "partnerid";
		// 预支付prepay_id
		public const string PREPAY_ID                          = "prepay_id";
		// 随机数 nonce_str
		public const string NONCESTR                           = "nonce_str";
		// 时间戳 time_stamp
		public const string TIME_STAMP                         = "timestamp";
		// 设置包名package
		public const string PACKAGE                            = "package";
		// 应用的数据app_data
		public const string APP_DATA                           = "app_data";
		// 支付key
		public const string KEY                                = "key";
		// 微信支付  ==============end

		// 银联支付  ==============begin
		// 银联支付 yl_lanch_pay_req 数据
		public const string YL_LANCH_PAY_REQ_DATA              = "yl_lanch_data";
		// 银联支付 yl_merchant_order_id 订单号
		public const string YL_MERCHANT_ORDER_ID               = "yl_order_id";
		// 银联支付 yl_merchant_order_time 订单交易时间
		public const string YL_MERCHANT_ORDER_TIME             = "yl_order_time";
		// 银联支付  ==============end

		// talking_data  ==============begin
		
		// 讯飞语音
		// 合成语音
		public const string CMD_IFLY_SPEEK                     = "speek";
		// 检查语音合成是否支持该语种
		public const string CMD_IFLY_CHECK                     = "check";
		// 获取天气
		public const string CMD_IFLY_WEATHER                   = "weather";
		// 音量发生变化（仅在开启音量大小回调情况下有效）
		public const string CMD_IFLY_VOLUME_CHANGE             = "volumeChange";
		// 讯飞语音合成音量状态
		public const string IFLY_STATUS                        = "status";
		// 合成状态文本参数
		public const string IFLY_TEXT                          = "text";
		
		// 音量参数
		public const string IFLY_ARG_VOLUME                    = "avgVolume";
		// 音量大小（0--100）
		public const string IFLY_VOLUME                        = "volume";

		
		/// <summary>
		/// 恢复背景音乐
		/// </summary>
		public const string RECOVER_MUSIC                      = "recoverMusic";

		// talking_data  ==============end
		
		// VIVO 支付 begin
		// 数据
		public const string DATA                               = "vivo_data";
		// 商户订单序列号
		public const string VIVO_ORDER                         = "vivoOrder";
		// 签名
		public const string VIVO_SIGNATURE                     = "vivoSignature";
		// VIVO 支付 end	
		
	}
}
