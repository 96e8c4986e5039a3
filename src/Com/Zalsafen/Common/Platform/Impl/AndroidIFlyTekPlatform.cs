/*
 * Routes native speech-service callbacks by their "cmd" value rather than by "method", and
 * overrides the JSONObject overload of DoNativeCallback. Speech results are packed into a
 * SoundResult and sent to the practice UI. Volume changes go to the speak UI when it exists. The
 * platform has no payment, so GetPayParams returns null.
 */
using System.Collections;

using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Dto.Impl;

using Com.Zalsafen.Game.Tool;

using UnityEngine;

using Com.Zalsafen.Common.JSON;

namespace Com.Zalsafen.Common.Platform.Impl
{
	public class AndroidIFlyTekPlatform : AbsClientPlatform
	{

		public AndroidIFlyTekPlatform()
			: base()
		{

		}

		public override void DoNativeCallback(JSONObject json)
		{
			DebugTool.LogError("SetPlatformInfo" + json.SendDataJosn + "  " + json.RecdDataJosn);
			var cmd = json.GetRecd<string>("cmd");
			switch (cmd)
			{
				case "speek":
					var status = json.GetRecd<string>("status");
					var ret = new SoundResult();
					ret.recognizedStatus = status;
					// Only status "0" fills volume, text and timestamp; any other status sends a
					// result that carries just the status.
					if ("0" == status)
					{
						var volume = json.GetRecd<int>("avgVolume");
						var text = json.GetRecd<string>("text");
						var stamp = json.GetRecd<string>("timestamp") ;

						ret.avgVolume = volume;
						ret.recognizedWord = text;
						ret.requestStamp = stamp;
					}
					


					PracticeUI.i.OnSoundResult(ret);

					break;
				case "check":
					// The coroutine waits one second and then only writes a log line.
					YxPlat.yxClient.unityClient.StartCoroutine(DelayCheck());
					break;
				case "weather":
					break;
				case "volumeChange":
					var volume1 = json.GetRecd<int>("volume");
					// The speak UI may not exist, so the volume change is dropped when it is null.
					if (SoundSpeakUI.i != null)
					{
						SoundSpeakUI.i.OnVolumeChange(volume1);
					}
					break;
				default:
					break;
			}
		}

		IEnumerator DelayCheck()
		{
			yield return new WaitForSeconds(1);
			DebugTool.Log("checkAndOpenListen");
		}

		public override JSONObject GetPayParams(NativePayParam param)
		{
			return null;
		}


	}
}
