/*
 * Holds the values behind the login message. SmartEventAction matches MSG_VAL "login" to route a
 * response to LoginRet. The CMD_* values "1" to "5" are request commands, and the RET_TYPE_*
 * values are error codes. Both sets reuse the same digits, so a value like "1" only has meaning
 * alongside the field it was read from.
 */
namespace Com.Zalsafen.Common.Const{
	/// <summary>
	/// 登陆常量
	/// </summary>
	public class LoginConst : BaseConst{
		/// <summary>
		/// 消息名称
		/// </summary>
		public const string MSG_VAL                     = "login";
		
		/// <summary>
		/// 请求命令：登陆
		/// </summary>
		public const string CMD_LOGIN            = "1";
		/// <summary>
		/// 请求命令：注册
		/// </summary>
		public const string CMD_REGISTER                = "2";
		/// <summary>
		/// 请求命令：绑定openid
		/// </summary>
		public const string CMD_BIND            		= "3";
		/// <summary>
		/// 请求命令：领养宠物
		/// </summary>
		public const string CMD_ADOPT_PETS              = "4";
		/// <summary>
		/// 请求命令：修改找回密码邮箱
		/// </summary>
		public const string CMD_CHG_FIND_PWD_EMAIL      = "5";
	
		
		/// <summary>
		/// These are JSON field names for login requests and responses, not values.
		/// </summary>
		public const string DATA                        = "login_data";
		public const string SHOW_CONTENT                = "show_content";
		public const string USER_NAME                   = "user_name";
		public const string PWD                         = "pwd";
		public const string FIND_PWD_EMAIL              = "find_pwd_email";
		public const string LOGIN_RAND                  = "login_rand";
		public const string ROOM_NAME                   = "room_name";
		public const string STATE                       = "state";
		public const string STATE_CONTENT               = "state_content";
		public const string CONTINUE_LOGIN_DAYS         = "continue_login_days";
		public const string MONTH_LOGIN_DAYS            = "month_login_days";
		public const string ALL_LOGIN_DAYS              = "all_login_days";
		
		
		/// <summary>
		/// Error codes are strings, so a numeric errorCode must be turned into text before it can
		/// match, as LoginRet does. There, only "1" and "3" raise a login-fail event.
		/// </summary>
		public const string RET_TYPE_NO_EXIST           = "1";
		public const string RET_TYPE_USER_NAME_PWD_ERROR = "2";
		public const string RET_TYPE_SYSTEM_BLOCK       = "3";
		public const string RET_TYPE_USER_NAME_EXIST    = "4";
		public const string RET_TYPE_REGISTER_TOO_MORE  = "5";
		public const string RET_TYPE_INVALID_EMAIL      = "6";//该邮箱不存在
		public const string RET_TYPE_BINDED    					= "7";//该邮箱已被绑定
		public const string RET_TYPE_NOT_BIND   				= "8";//该账号没有被绑定
		
	}
}
