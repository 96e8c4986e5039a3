using System.IO;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 4, job 4: a named file under YxPlat.rwPath (and elsewhere), and the strings of txt.xml.
/// </summary>
[Collection("Engine")]
public class FileTests : System.IDisposable
{
    private readonly GameServer.Server server = GameServer.Server.Start(0);

    public void Dispose()
    {
        Engine.Reset();
        TestHelpers.ForgetSoundPlayers();
        server.Stop();
    }

    [Fact]
    public void FileIsSavedUnderRwPathAndReadBackAndLangMgrReadsTxtXml()
    {
        TestHelpers.StartClient(server);
        string path = YxPlat.rwPath + "file_test";
        Assert.StartsWith(Application.dataPath + "/../petgame/zh_cn/1/", path);

        FileMgr.i.AddFile("file_test", path);
        FileMgr.i.Clear("file_test");
        FileMgr.i.AddVal("file_test", "name", "Rex");
        FileMgr.i.AddVal("file_test", "age", 3);
        Assert.True(File.Exists(path + "_" + FileMgr.fileVer));

        // Closed and opened again: the values come back from the file.
        FileMgr.i.Remove("file_test");
        FileMgr.i.AddFile("file_test", path);
        Assert.Equal("Rex", FileMgr.i.GetVal<string>("file_test", "name"));
        Assert.Equal(3, FileMgr.i.GetVal<int>("file_test", "age"));
        Assert.Equal("none", FileMgr.i.GetVal<string>("file_test", "missing", "none"));
        FileMgr.i.Remove("file_test");

        Assert.Equal("提示", LangMgr.GetMsgContent("HINT"));
        Assert.Equal("确定要退出游戏吗？", LocalLang.EXIT_GAME);
        Assert.Equal(string.Empty, LangMgr.GetMsgContent("NO_SUCH_TEXT"));
    }

    [Fact]
    public void RelativeFolderIsMadeAClosedFileOpensAgainAndAFileNeverOpenedClearsToNothing()
    {
        // A relative path whose top folder is missing: the folders are made and the file written.
        string folder = "file-tests-" + System.Guid.NewGuid().ToString("N");
        FileMgr.i.AddFile("rel_test", folder + "/sub/rel", false);
        FileMgr.i.AddVal("rel_test", "name", "Rex");
        Assert.True(File.Exists(folder + "/sub/rel"));

        // Closed, it opens again at the next write.
        FileMgr.i.Close("rel_test");
        FileMgr.i.AddVal("rel_test", "age", 3);
        Assert.Equal("Rex", FileMgr.i.GetVal<string>("rel_test", "name"));
        Assert.Equal(3, FileMgr.i.GetVal<int>("rel_test", "age"));
        FileMgr.i.Remove("rel_test");
        Directory.Delete(folder, true);

        // A path with no folder is never opened: clearing it does nothing.
        FileMgr.i.AddFile("flat_test", "flat", false);
        FileMgr.i.Clear("flat_test");
        Assert.Equal("none", FileMgr.i.GetVal<string>("flat_test", "name", "none"));
        FileMgr.i.Remove("flat_test");
    }
}
