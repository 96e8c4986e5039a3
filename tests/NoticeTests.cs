using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 6, job 6: notes (NoticeUI.INote, NoticeUI.GenerateUI) appear one after another and go.
/// </summary>
[Collection("Engine")]
public class NoticeTests : IDisposable
{
    private readonly GameServer.Server server = GameServer.Server.Start(0);

    public void Dispose()
    {
        Engine.Reset();
        server.Stop();
    }

    [Fact]
    public void NotesAppearAndGo()
    {
        TestHelpers.StartGlobal(server);
        NoticeUI.GenerateUI();
        NoticeUI.GenerateUI();
        NoticeUI ui = UIParent.GetUI<NoticeUI>();
        Assert.Single(UnityEngine.Object.FindObjectsOfType<NoticeUI>());

        NoticeUI.INote("first");
        NoticeUI.INote("second");
        NoticeUI.INote("first");
        Engine.Step(0.05f);
        Assert.Equal("first", ui.labText.text);
        Assert.True(ui.playTween.enabled);

        // After 4 seconds the bar slides back out; then the next note comes in.
        Engine.Run(4.5f);
        Assert.Equal("first", ui.labText.text);
        Engine.Run(1.5f);
        Assert.Equal("second", ui.labText.text);
        Engine.Run(6f);
        Assert.False(ui.playTween.enabled);
        Assert.Equal(0f, ui.playTween.tweenFactor);

        // A lasting notice told to finish while it still slides in closes once in; the next comes.
        NoticeUI.INoteForever("lasting");
        NoticeUI.INote("third");
        Engine.Step(0.05f);
        Assert.Equal("lasting", ui.labText.text);
        ui.FinishCur();
        Engine.Run(6f);
        Assert.Equal("third", ui.labText.text);
    }
}
