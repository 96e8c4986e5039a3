namespace Com.Zalsafen.Common.Const{
	/// <summary>
	/// 握手常量
	/// </summary>
	public class HandShakeConst : BaseConst{

		/// <summary>
		/// msg 值
		/// </summary>
		public const string MSG_VAL = "handshake";


		
		/// <summary>
		/// 交互命令
		/// </summary>
		public const string CMD_HANDSHAKE = "1";

		// key
		public const string DATA        = "handshake_data";

		// 动态资源更新版本
		public const string DYNAMIC_VER = "dynamic_ver";
		// 资源更新版本
		public const string RES_UPD_VER     = "res_upd_ver";
		// 图片目录
		public const string IMG_FOLDER  = "img_folder";
		// easel渲染资源readfile目录名
		public const string FILE_FOLDER = "file_folder";
		// svn根目录的版本
		public const string CUR_ROOT_VER = "cur_root_ver";
		// 服务器下载链接
		public const string DOWN_URL = "down_url";
		/// <summary>
		/// The flag values below do not share one sense. first_pay_double uses 0 for yes and 1 for
		/// no, while bone_n_day, star_5 and gift_package_view use 1 for yes and 0 for no.
		/// ignore_online uses the strings "1" and "2".
		/// </summary>
		public const string HAND_CONTENT = "hand_content";
		/// <summary>
		/// This is the same key string as LoginConst.SHOW_CONTENT, so which meaning applies depends
		/// on the message it is read from.
		/// </summary>
		public const string SHOW_CONTENT = "show_content";

		/// <summary>
		/// 断线重连过滤标识
		/// </summary>
		public const string IGNORE_ONLINE            = "ignore_online";
		/// <summary>
		/// 断线重连否
		/// </summary>
		public const string IGNORE_ONLINE_YES        = "1";
		/// <summary>
		/// 断线重连是
		/// </summary>
		public const string IGNORE_ONLINE_NO         = "2";
		
		/// <summary>
		/// 当前平台走本地响应的cmd 
		/// </summary>
		public const string CLIENT_NATIVE_VER        = "client_native_ver";
		/// <summary>
		/// 当前平台走本地响应的cmd GG
		/// </summary>
		public const string CLIENT_NATIVE_VER_GG     = "client_native_ver_gg";
		/// <summary>
		/// 首冲双倍标志
		/// </summary>
		public const string CLIENT_FIRST_PAY_DOUBLE  = "first_pay_double";
		/// <summary>
		/// 首冲双倍标志 否
		/// </summary>
		public const int CLIENT_FIRST_PAY_DOUBLE_NO  = 1;
		/// <summary>
		/// 首冲双倍标志 是
		/// </summary>
		public const int CLIENT_FIRST_PAY_DOUBLE_YES = 0;

		/// <summary>
		/// n天回馈标志
		/// </summary>
		public const string BONE_N_DAY               = "bone_n_day";
		/// <summary>
		/// n天回馈标志 否
		/// </summary>
		public const int BONE_N_DAY_NO               = 0;
		/// <summary>
		/// n天回馈标志 是
		/// </summary>
		public const int BONE_N_DAY_YES              = 1;

		/// <summary>
		/// 五星好评标志
		/// </summary>
		public const string STAR_5                   = "star_5";
		/// <summary>
		/// 五星好评标志 否
		/// </summary>
		public const int STAR_5_NO                   = 0;
		/// <summary>
		/// 五星好评标志 是
		/// </summary>
		public const int STAR_5_YES                  = 1;

		/// <summary>
		/// 新手大礼包标志
		/// </summary>
		public const string GIFT_PACKAGE_VIEW        = "gift_package_view";
		/// <summary>
		/// 新手大礼包标志 否
		/// </summary> 
		public const int GIFT_PACKAGE_VIEW_NO        = 0;
		/// <summary>
		/// 新手大礼包标志 是
		/// </summary>
		public const int GIFT_PACKAGE_VIEW_YES       = 1;

		//活动
		public const string ACT_START_TIME           = "act_start_time";
		public const string ACT_END_TIME             = "act_end_time";

		//大过年活动
		public const string ACT_SPRING_START_TIME    = "act_spring_start_time";
		public const string ACT_SPRING_END_TIME      = "act_spring_end_time";

		//国庆活动
		public const string ACT_BN_START_TIME        = "act_bn_start_time";
		public const string ACT_BN_END_TIME          = "act_bn_end_time";
		public const string CLIENT_RW_PATH_VER       = "client_rw_path_ver";
		/// <summary>
		/// Unlike the key names around it, CLIENT_RW_PATH_VER_VAL is a value fixed in the client,
		/// not a key.
		/// </summary>
		public const string CLIENT_RW_PATH_VER_VAL   = "20150403";

		//天气活动
		public const string ACT_WEATHER_START_TIME   = "act_weather_start_time";
		public const string ACT_WEATHER_END_TIME     = "act_weather_end_time";
	}
}
