/*
 * Names the keys under which cookie data is stored, with DATA as the container key and each
 * COOKIE_* constant as a field name.
 */
namespace Com.Zalsafen.Common.Const
{
	/// <summary>
	/// Has no access modifier, so the class is internal and visible only inside its own assembly.
	/// </summary>
	class CookieConst : BaseConst
	{
		// key
		public const string DATA                              = "cookie_data";
		public const string COOKIE_USER_ID                    = "cookie_user_id";
		public const string COOKIE_USER_PLATE                 = "cookie_user_plate";
		public const string COOKIE_NICK_NAME                  = "cookie_nick_name";
		public const string COOKIE_PLAT                       = "cookie_plat";
		public const string COOKIE_LOGIN_RAND                 = "cookie_login_rand";
		public const string COOKIE_GAME_ID                    = "cookie_game_id";
		public const string COOKIE_MIEI                       = "cookie_miei";
		public const string COOKIE_VER                        = "cookie_ver";

		/// <summary>
		/// Static rather than const, so it can be reassigned at runtime; it starts as true.
		/// </summary>
		public static bool USE_COOKIE                         = true;

	}
}
