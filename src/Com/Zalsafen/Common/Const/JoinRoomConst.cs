namespace Com.Zalsafen.Common.Const{
	/// <summary>
	/// 加入房间常量
	/// </summary>
	public class JoinRoomConst : BaseConst{
		/// <summary>
		/// 消息名称
		/// </summary>
		public const string MSG_VAL = "join_room";
	}
}
