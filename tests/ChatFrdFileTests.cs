using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Com.Zalsafen.Common;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 15: chat over the socket (the SmartFox stand-in answers with what it was sent), the
/// friend list and its requests, and file uploads to the stand-in HTTP server, after entering the
/// game.
/// </summary>
[Collection("Engine")]
public class ChatFrdFileTests : IDisposable
{
    private readonly GameServer.Server server = GameServer.Server.Start(0);

    public ChatFrdFileTests()
    {
        Engine.DataFolder = Path.Combine(Path.GetTempPath(), "chat-tests-" + Guid.NewGuid().ToString("N"));
    }

    public void Dispose()
    {
        Engine.Reset();
        TestHelpers.ForgetSoundPlayers();
        server.Stop();
    }

    /// <summary>
    /// The texts of the notice bar: the one shown, then those waiting their turn.
    /// </summary>
    private static List<string> Notices()
    {
        List<string> texts = new List<string>();
        NoticeUI notice = UIParent.GetUI<NoticeUI>();
        if (notice == null)
        {
            return texts;
        }
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
        NoticeUI.NoticeParam cur = (NoticeUI.NoticeParam)typeof(NoticeUI).GetField("curParam", flags).GetValue(notice);
        if (cur != null)
        {
            texts.Add(cur.desc);
        }
        foreach (NoticeUI.NoticeParam param in (List<NoticeUI.NoticeParam>)typeof(NoticeUI).GetField("noticeQue", flags).GetValue(notice))
        {
            texts.Add(param.desc);
        }
        return texts;
    }

    [Fact]
    public void ChatLineFaceAndVoiceGoOverTheSocketAndComeBackShown()
    {
        TestHelpers.EnterGame(server);
        YxClient client = GameBridge.yxClient;
        int myUserId = UserMgr.i.MyUserId;

        // The socket connects, logs in and joins its room through the SmartFox stand-in.
        client.socketManager.Connect("127.0.0.1", 9933);
        Assert.True(TestHelpers.RunUntil(() => client.socketManager.IsConnected, 10));
        TestHelpers.RunUntil(() => false, 0.5f);

        // A chat line goes out and comes back: the notice bar shows it.
        ChatLogic chat = GameTool.GetLogic<ChatLogic>();
        ChatDto line = GameTool.GetDto<ChatDto>();
        line.userId = myUserId;
        line.txt = "你好";
        chat.Chat(line);
        Assert.True(TestHelpers.RunUntil(() => Notices().Contains("你好"), 10));
        Assert.Equal("1", line.GetRecd<string>("cmd"));
        Assert.Equal(myUserId, line.GetRecd<int>("user_id"));
        Assert.True(TestHelpers.RunUntil(() => UIParent.GetUI<NoticeUI>().labText.text == "你好", 5));

        // A face: its name in faceCfg.
        ChatDto face = GameTool.GetDto<ChatDto>();
        face.userId = myUserId;
        face.faceId = 2;
        chat.UseFace(face);
        Assert.True(TestHelpers.RunUntil(() => Notices().Contains("[cry]"), 10));

        // A voice message: two chunks of a second are joined, compressed, written to the record
        // file and uploaded; once the upload is answered the message goes out over the socket.
        ChatDto voice = GameTool.GetDto<ChatDto>();
        voice.userId = myUserId;
        voice.recordList = new List<float[]> { new float[8000], new float[8000] };
        voice.recordList[0][0] = 0.5f;
        voice.recordClipLen = 2f;
        chat.Record(voice);
        Assert.True(TestHelpers.RunUntil(() => Notices().Contains("[语音 2秒]"), 10));
        string recordFile = string.Format("record/{0}/record_{1}", myUserId, voice.recordId);
        Assert.Equal(recordFile, voice.GetRecd<string>("record_file"));
        Assert.Equal(16000, voice.GetRecd<int>("record_data_len"));
        Assert.Equal(2, voice.GetRecd<int>("record_cnt"));
        Assert.Equal(16000, voice.GetRecd<int>("record_data_length"));
        Assert.Equal(32000, new FileInfo(YxPlat.rwPath + recordFile).Length);
    }

    [Fact]
    public void DataPartsAreCombinedInIndexOrder()
    {
        // Part 1, part 0, then part 1 again: the data holds part 0 then part 1, once each.
        ArrayDataCombiner combiner = new ArrayDataCombiner(4, 2);
        Assert.False(combiner.SetDataPart(1, new[] { 3f, 4f }));
        Assert.True(combiner.SetDataPart(0, new[] { 1f, 2f }));
        Assert.True(combiner.SetDataPart(1, new[] { 3f, 4f }));
        Assert.Equal(new[] { 1f, 2f, 3f, 4f }, combiner.Data);
    }

    [Fact]
    public void FriendListLoadsAddingAndVisitingSendTheirRequestsAndTheLocationIsTheLastOne()
    {
        TestHelpers.EnterGame(server);

        // The loading asked for the friend list: its friends and the blacklisted player are kept.
        Assert.True(TestHelpers.RunUntil(() => FrdMgr.i.ContainsFrd(10002), 10));
        Assert.Equal(new List<int> { 10002, 10003 }, FrdMgr.i.GetFrdUserIdList());
        Assert.True(FrdMgr.i.ContainsBlack(10009));
        Assert.False(FrdMgr.i.ContainsFrd(10009));

        // Adding a message's writer (the message board's dialog): once the server has, they are
        // in the list; then the writer is visited from the same dialog (the stand-in server answers
        // each visit with its one visited record, the friend Momo's).
        UIParent.GetUI<MenuUI>().OnClickNews();
        Assert.True(TestHelpers.RunUntil(() => NewsAndBoradUI.i.boradWrap.ItemList.Count == 2, 5));
        NewsAndBoradUI.i.OpenMsgView((MsgBoradData)NewsAndBoradUI.i.boradWrap.ItemList[0]);
        MsgViewDialog dialog = NewsAndBoradUI.i.msgViewDialog;
        // Its writer is not on the blacklist: the button to put them there shows.
        Assert.True(dialog.btnBlacked.activeSelf);
        dialog.OnClickAddFrd();
        Assert.True(TestHelpers.RunUntil(() => FrdMgr.i.ContainsFrd(10004), 10));
        dialog.OnVisit();
        Assert.True(TestHelpers.RunUntil(() => UserMgr.i.curVisitUserId == 10002, 10));
        Assert.Equal("Momo", UserMgr.i.VisitData.m_NickName);
        Assert.Null(UIParent.GetUI<NewsAndBoradUI>());

        // The platform tells the last location; the friends nearby request sends it.
        object boxed = new LocationInfo();
        typeof(LocationInfo).GetProperty("latitude").SetValue(boxed, 31.2304f);
        typeof(LocationInfo).GetProperty("longitude").SetValue(boxed, 121.4737f);
        LocationInfo info = (LocationInfo)boxed;
        typeof(Global).GetMethod("LastLocationCall", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Global.i, new object[] { info, null });
        BaseDto answered = null;
        FrdDto near = GameTool.GetDto<FrdDto>();
        near.msg = "frd";
        near.cmd = "6";
        near.uiCallback = d => answered = d;
        GameBridge.yxClient.SendHTTP(near);
        Assert.True(TestHelpers.RunUntil(() => answered != null, 10));
        Assert.True(answered.IsSuccess);
        Assert.Equal(Math.Ceiling(info.latitude * 100000), answered.GetSend<double>("pos_x"));
        Assert.Equal(Math.Ceiling(info.longitude * 100000), answered.GetSend<double>("pos_y"));
    }

    [Fact]
    public void PaintingAndAskedForFileAreUploadedAndTheAddressIsKept()
    {
        TestHelpers.EnterGame(server);

        // A new head image from the profile: the native picker answers with the picture, which is
        // uploaded (user cmd "8"); the head's version goes up.
        UserData me = UserMgr.i.MyUserData;
        int ver = me.m_nHeadImgVer;
        MainUI.i.userUI.OnClickHead();
        Engine.Step(0.05f);
        UIParent.GetUI<SelfInfoUI>().OnClickModifyHead();
        Directory.CreateDirectory(YxPlat.rwPath);
        File.WriteAllBytes(YxPlat.rwPath + "head.jpg", new byte[] { 1, 2, 3 });
        GameObject.Find("Global").SendMessage("NativeCallBack", "{\"method\":\"getPhoto\",\"param\":\"" + YxPlat.rwPath + "head.jpg\"}");
        Assert.True(TestHelpers.RunUntil(() => me.m_nHeadImgVer == ver + 1, 10));

        // A photo for the sofa: the native picker answers with the picture it wrote, which is
        // uploaded (FileDto "file" cmd "3"); the sofa then shows the new version's picture.
        BagItem sofa = BagMgr.i.GetItemByKey("40300001_4");
        PaintItemSrc paint = new GameObject("sofa").AddComponent<PaintItemSrc>();
        paint.SetData(sofa);
        string picked = YxPlat.rwPath + "picked.jpg";
        File.WriteAllBytes(picked, new byte[] { 1, 2, 3, 4 });
        paint.GetPhoto();
        GameObject.Find("Global").SendMessage("NativeCallBack", "{\"method\":\"getPhoto\",\"param\":\"" + picked + "\"}");
        Assert.True(TestHelpers.RunUntil(() => sofa.photoVer == 1, 10));
        Assert.Equal("paint/40300001/0/4/1/40300001_4.jpg", sofa.photoAlbumImgPath);

        // A file the native layer asks to upload (UPLOADFILE): uploaded, then deleted as asked.
        string file = YxPlat.rwPath + "upload.jpg";
        File.WriteAllBytes(file, new byte[] { 5, 6, 7 });
        GameBridge.yxClient.DispatchEvent(YxEventType.UPLOADFILE, new object[] { file, file, true });
        Assert.True(TestHelpers.RunUntil(() => !File.Exists(file), 10));
    }
}
