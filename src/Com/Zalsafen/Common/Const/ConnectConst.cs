namespace Com.Zalsafen.Common.Const{
	/// <summary>
	/// 连接常量
	/// </summary>
	public class ConnectConst : BaseConst{
		/// <summary>
		/// 消息名称
		/// </summary>
		public const string MSG_VAL = "connect";
		
		/// <summary>
		/// sfs发送连接请求(传递 服务器和端口)
		/// </summary>
		public const string CMD_CONNECT = "1";
		/// <summary>
		/// sfs发送 掉线连接请求
		/// </summary>
		public const string CMD_LOST_CONNECT = "2";
		
		/// <summary>
		/// 连接失败原因
		/// </summary>
		public const string REASON = "reason";	
		/// <summary>
		/// 连接失败原因 Unknown reason
		/// </summary>
		public const string REASON_UNKNOWN = "unknown";
		/// <summary>
		/// 连接失败原因 Connection lost
		/// </summary>
		public const string REASON_IDLE = "idle";	
	}
}
