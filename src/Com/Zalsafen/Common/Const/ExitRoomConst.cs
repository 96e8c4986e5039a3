namespace Com.Zalsafen.Common.Const{
	/// <summary>
	/// 退出房间常量
	/// </summary>
	public class ExitRoomConst : BaseConst{
		/// <summary>
		/// 消息名称
		/// </summary>
		public const string MSG_VAL = "exit_room";		
	}
}
