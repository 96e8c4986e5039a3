namespace Com.Zalsafen.Common.Const
{
	/// <summary>
	/// 多语言常量
	/// </summary>
	public class LanguageConst{
		/// <summary>
		/// 多语言 简体中文 zh:简体
		/// </summary>
		public const string LANGUAGE_ZH                   = "zh";
		/// <summary>
		/// 多语言 简体中文 zh_CN:简体
		/// </summary>
		public const string LANGUAGE_ZH_CN                = "zh_CN";
		/// <summary>
		/// 多语言 繁体中文 zh_TW:繁体
		/// </summary>
		public const string LANGUAGE_ZH_TW                = "zh_TW";
		/// <summary>
		/// 多语言 简体中文 zh_SG:新加坡
		/// </summary>
		public const string LANGUAGE_ZH_SG                = "zh_SG";

		/// <summary>
		/// 多语言 日文 ja:日本
		/// </summary>
		public const string LANGUAGE_JA                   = "ja";
		/// <summary>
		/// 多语言 日文 ja_JP:日本
		/// </summary>
		public const string LANGUAGE_JA_JP                = "ja_JP";

		/// <summary>
		/// 多语言 韩文 ko:韩国
		/// </summary>
		public const string LANGUAGE_KO                   = "ko";
		/// <summary>
		/// 多语言 韩文 ko_KR:韩国
		/// </summary>
		public const string LANGUAGE_KO_KR                = "ko_KR";

		/// <summary>
		/// 多语言 英文 en:英文
		/// </summary>
		public const string LANGUAGE_EN                   = "en";
		/// <summary>
		/// 多语言 英文 en_GB:英国
		/// </summary>
		public const string LANGUAGE_EN_GB                = "en_GB";
		/// <summary>
		/// 多语言 英文 en_US:英文
		/// </summary>
		public const string LANGUAGE_EN_US                = "en_US";
		/// <summary>
		/// 多语言 西班牙文 es_ES:西班牙
		/// </summary>
		public const string LANGUAGE_ES_ES                = "es_ES";
		/// <summary>
		/// 多语言 德文 de:德语
		/// </summary>
		public const string LANGUAGE_DE                   = "de";
		/// <summary>
		/// 多语言 德文 de_DE:德语
		/// </summary>
		public const string LANGUAGE_DE_DE                = "de_DE";
		/// <summary>
		/// 多语言 英文/法语之一 en_CA:加拿大
		/// </summary>
		public const string LANGUAGE_EN_CA                = "en_CA";		
	}
}
