using System;
using Com.Zalsafen.Common;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;
using String = System.String;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Logic;


/// <summary>
/// 握手任务
/// </summary>
public class RequestHandShake : BaseMsgCase
{
	public static event CallBackGetResVersion EventGetResVer;
	public override void Process()
	{
		if (req == "/res/resver")
		{
			if (EvtCallback.IsFail)
				return;

            DebugTool.Log("[RequestHandShake.Process] resver", result);

            if (result.HasObjectKey ("resver") == false) {
                bool isShowBug = true;
                #if UNITY_EDITOR
                    isShowBug = false;
                #elif GIT || MMFANBR
                isShowBug = false;
                #endif

                if(isShowBug)
                {
                    BugManager.ShowBug("RequestHandShake result :"+result.Serialize());
                }
                WindowUI.ShowTip("RequestHandShake result :"+result.Serialize());
                return;
            }
			if (result["resver"] != null)
				LocalSaveMgrTable.Instance.wgtRes.version = result["resver"].ToString();
			
			if (EventGetResVer != null)
				EventGetResVer ();
			
            LocalSaveMgrTable.Instance.Save();
        }
    }
}
