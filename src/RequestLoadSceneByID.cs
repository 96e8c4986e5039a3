/*
 * Handles the level response. Unless the callback failed, it reads scene_json_file from the
 * request's own parameter JSON, stores it as the scene path and opens LevelLoadingUI.
 */
using System;
using Com.Zalsafen.Common;
using UnityEngine;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Logic;

/// <summary>
/// 加载资源..
/// </summary>
public class RequestLoadSceneByID : BaseMsgCase 
{
	public override void Process ()
	{
		if (req == "/lvl/getlvl")
		{
			if (EvtCallback.IsFail)
				return;
            DebugTool.LogError("[RequestLoadSceneByID.Process] lvlId" + this.actionParams["lvlId"]);

            string content = actionParams[ReqConst.REQ_PARAM];
            JSONObject jo = JSONObject.Create(content);
            string fileName = jo.GetObject("scene_json_file");
			// Backslashes become forward slashes and "test/" is prefixed, so "a\b.json" becomes
			// "test/a/b.json".
			fileName = fileName.Replace("\\","/");
            Debug.Log(" [LoadLvlCase.Process] content : " + content);
            Debug.Log(" [LoadLvlCase.Process] fileName : " + fileName);
			DebugTool.LogError ("=======================添加UI"+fileName);

			// The path is set before LevelLoadingUI is added.
			GlobalParameters.EnterScenePath = "test/"+ fileName;
		

			UIParent.AddUIToLayer<LevelLoadingUI> (UILayerDef.TopLayer, false, null, null);
		}
	}
}
