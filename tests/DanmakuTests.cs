using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CefSharp.WinForms;
using Xunit;
using 抖音弹幕姬;
using 抖音弹幕姬.Comm;

public class DanmakuTests : IDisposable
{
    /// <summary>
    /// Voice.data lines in the order MainRestores reads them back: voice name, volume, speed, room
    /// number, the welcome, gift, message, @ and level flags, then the level text.
    /// </summary>
    private static readonly string[] Settings = { "青春女声", "7", "3", "12345", "1", "0", "1", "0", "1", "3" };
    /// <summary>
    /// Blacklists under 设置, one entry per line as the tests write them; Dispose empties both so
    /// later tests start with none.
    /// </summary>
    private static readonly string NickNames = Path.Combine(Kit.Dir, "设置", "屏蔽昵称.txt");
    private static readonly string KeyWords = Path.Combine(Kit.Dir, "设置", "屏蔽关键字.txt");

    public DanmakuTests()
    {
        Kit.Reset();
    }

    public void Dispose()
    {
        Kit.Reset();
        MyVar.SpeechURL = "http://127.0.0.1:18080";
        File.WriteAllText(NickNames, "");
        File.WriteAllText(KeyWords, "");
    }

    /// <summary>The form as Load leaves it, reading started with the given options.</summary>
    private static frmMain Start(params string[] options)
    {
        // Kept so that Reset disposes the form, and stops its timers, once the test ends.
        frmMain form = Kit.Keep(new frmMain());
        Kit.Click(form, "frmMain_Load");
        // Each of the five boxes is checked exactly when it is named in options, so calling Start
        // with no options leaves all of them off.
        foreach (string box in new[] { "chkWelcome", "chkGift", "chkMess", "chkAiTa", "chkNickName" })
        {
            Kit.Get<CheckBox>(form, box).Checked = options.Contains(box);
        }
        Kit.Get<ComboBox>(form, "cmbVoiceType").SelectedIndex = 0;
        Kit.Click(form, "btnDone_Click");
        return form;
    }

    /// <summary>What is sent to the speech service while reading runs with the options.</summary>
    private static List<string> Spoken(Action<frmMain> reading, params string[] options)
    {
        // The server is closed on leaving the block, but the returned Texts list keeps every text
        // it recorded.
        using (FakeServer speech = FakeServer.Speech())
        {
            // FakeServer.Url holds the address of the server started last, which is the one just
            // created.
            MyVar.SpeechURL = FakeServer.Url;
            reading(Start(options));
            return speech.Texts;
        }
    }

    /// <summary>Shows the page, lets the reading timer take it and waits until the speech ends.</summary>
    private static void Read(frmMain form, string page)
    {
        // Kit.End, an empty line with data-id end, always follows the test's own lines.
        Kit.Page(page + Kit.End);
        Kit.Click(form, "timerMessage_Tick");
        // WaitFor gives up after 10 s and returns false without failing, so a stuck read shows up
        // only in the caller's assertions.
        Kit.WaitFor(() => form.content == "");
    }

    [Fact]
    public void MainRestoresTheSettingsThenAsksForTheLoginCode()
    {
        // A relative path, which resolves beside the exe because Kit's static constructor sets the
        // current directory.
        File.WriteAllLines("Voice.data", Settings);
        string[] shown = null;
        bool browser = false;
        frmMain main = null;
        // The callback runs while the login-code dialog is open, so the main form exists and
        // already shows the restored settings.
        Kit.RunMain(typeof(frmMain).Assembly, dialog =>
        {
            main = Application.OpenForms.OfType<frmMain>().Single();
            browser = Kit.Get<Panel>(main, "panelWeb").Controls[0] is ChromiumWebBrowser;
            shown = new[]
            {
                Kit.Get<ComboBox>(main, "cmbVoiceType").SelectedItem.ToString(),
                Kit.Get<TrackBar>(main, "numVolume").Value.ToString(),
                Kit.Get<TrackBar>(main, "numSpeed").Value.ToString(),
                Kit.Get<TextBox>(main, "txtRoomNum").Text,
            }.Concat(new[] { "chkWelcome", "chkGift", "chkMess", "chkAiTa", "chkLevel" }.Select(box => Kit.Get<CheckBox>(main, box).Checked ? "1" : "0"))
             .Concat(new[] { Kit.Get<TextBox>(main, "txtLevel").Text }).ToArray();
        });
        Assert.Equal(Settings, shown);
        Assert.True(browser);
        // Main has returned by this point, and its form has been disposed.
        Assert.True(main.IsDisposed);
    }

    [Fact]
    public void StartWritesTheSettingsAndStopSwitchesReadingOff()
    {
        File.WriteAllLines("Voice.data", Settings);
        frmMain form = Kit.Keep(new frmMain());
        Kit.Click(form, "frmMain_Load");
        Button button = Kit.Get<Button>(form, "btnDone");
        // Only the level is changed, so the written file must equal the first nine settings
        // followed by "8".
        Kit.Get<TextBox>(form, "txtLevel").Text = "8";
        Kit.Click(form, "btnDone_Click");
        Assert.Equal(Settings.Take(9).Concat(new[] { "8" }), File.ReadAllLines("Voice.data"));
        Assert.Equal(103, form.voice.VoiceType);
        Assert.Equal(1, form.voice.Speed);
        Assert.True(form.isStart);
        Assert.True(Kit.Get<Timer>(form, "timerMessage").Enabled);
        Assert.Equal("停止", button.Text);
        Assert.Equal(System.Drawing.Color.Red, button.ForeColor);
        // A second click toggles reading off and turns both timers off.
        Kit.Click(form, "btnDone_Click");
        Assert.False(form.isStart);
        Assert.False(Kit.Get<Timer>(form, "timerMessage").Enabled);
        Assert.False(Kit.Get<Timer>(form, "timerClear").Enabled);
        Assert.Equal("开始", button.Text);
        Assert.Equal(System.Drawing.Color.Black, button.ForeColor);
    }

    [Fact]
    public void EntryAtTheWelcomeLevelIsWelcomedByItsChineseName()
    {
        // Level 10 is enough for a welcome, and the Latin letters "abc" are left out of the spoken
        // name.
        Assert.Equal(new[] { "欢迎小明" }, Spoken(form => Read(form, Kit.EntryLine("w1", "小明abc", 10)), "chkWelcome"));
    }

    [Fact]
    public void EntryBelowTheLevelOrFromABlacklistedNameIsNotWelcomed()
    {
        File.WriteAllText(NickNames, "小黑\n");
        Assert.Equal(new[] { "欢迎小白" }, Spoken(form =>
        {
            // 小红 at level 9 is below the level, and 小黑 is blacklisted despite level 30; only 小白 at
            // level 11 is welcomed.
            Read(form, Kit.EntryLine("w1", "小红", 9) + Kit.EntryLine("w2", "小黑", 30));
            Read(form, Kit.EntryLine("w3", "小白", 11));
        }, "chkWelcome"));
    }

    [Fact]
    public void GiftIsThankedByTheNameOfItsImageInGift()
    {
        // The gift folder holds the image fetched for "rose" under the name 玫瑰, and that file name
        // is what gets spoken.
        Kit.SaveImage("rose", "玫瑰.png");
        Assert.Equal(new[] { "谢谢小明送的玫瑰", "谢谢送给主播的礼物" }, Spoken(form =>
        {
            // The count of 2 is not part of the spoken thanks.
            Read(form, Kit.GiftLine("g1", "小明abc", "rose", 2));
            // An image that cannot be fetched names no gift.
            Read(form, Kit.GiftLine("g2", "小红", "rose", 1).Replace(".png~tplv-obj.png", ""));
        }, "chkGift"));
    }

    [Fact]
    public void UnknownGiftIsThankedPlainlyAndOverlayGiftImagesAreSaved()
    {
        Kit.SaveImage("rose", "玫瑰.png");
        // Each overlay line pairs an image with a gift name, and the gift folder then holds the
        // images named after those gifts. The "ufo" image matches no saved file, so it is thanked
        // plainly.
        string page = Kit.Overlay("小红", "heart", "小心心") + Kit.Overlay("小红", "rose", "玫瑰") + Kit.GiftLine("g1", "小红", "ufo", 1);
        Assert.Equal(new[] { "谢谢送给主播的礼物" }, Spoken(form => Read(form, page), "chkGift"));
        Assert.Equal(new[] { "小心心.png", "玫瑰.png" }, Directory.GetFiles(Path.Combine(Kit.Dir, "gift")).Select(Path.GetFileName).OrderBy(name => name));
    }

    [Fact]
    public void ChatMessageIsReadWithItsNickname()
    {
        // With chkNickName on, the sender's name and 说 come before the message.
        Assert.Equal(new[] { "小红说：你好" }, Spoken(form => Read(form, Kit.ChatLine("c1", "小红", "你好")), "chkMess", "chkNickName"));
    }

    [Fact]
    public void ChatRulesForNicknamesAtLinesAndBlacklists()
    {
        File.WriteAllText(NickNames, "小黑\n");
        File.WriteAllText(KeyWords, "广告\n");
        Assert.Equal(new[] { "你好", "小红对小明说：吃了吗" }, Spoken(form =>
        {
            // The nickname box is off here, so c1 is read as the bare text. c2 is an @ line and
            // names both people, c3's sender is blacklisted and c4 holds a blocked keyword.
            form.Message("c1", "0", Kit.ChatLine("c1", "小红", "你好"));
            form.Message("c2", "0", Kit.ChatLine("c2", "小红", "@小明 吃了吗"));
            form.Message("c3", "0", Kit.ChatLine("c3", "小黑", "我来了"));
            form.Message("c4", "0", Kit.ChatLine("c4", "小红", "看广告"));
            Kit.Get<CheckBox>(form, "chkAiTa").Checked = false;
            // Once chkAiTa is off, an @ line is no longer read at all.
            form.Message("c5", "0", Kit.ChatLine("c5", "小红", "@小明 在吗"));
            Kit.WaitFor(() => form.content == "");
        }, "chkMess", "chkAiTa"));
    }

    [Fact]
    public void SpeakPlaysTheSpeechOfTheServiceToItsEnd()
    {
        // No speech server is started here, so speak uses the default address that Dispose
        // restores.
        frmMain form = Start();
        form.content = "欢迎小明";
        form.speak();
        Assert.Single(Directory.GetFiles(Path.Combine(Kit.Dir, "TMP"), "*.mp3"));
        // Kit.Output has captured everything the program wrote to the console.
        Assert.Contains("WaveOut: played", Kit.Output.ToString());
        Assert.Equal("", form.content);
    }

    [Fact]
    public void SpeechRequestKeepsTheWholeTextAndAFailedOneLeavesNothingToPlay()
    {
        frmMain form = Start();
        using (FakeServer speech = FakeServer.Speech())
        {
            MyVar.SpeechURL = FakeServer.Url;
            // The service must receive & and # unchanged, because its tex parameter is compared
            // with the whole text.
            form.content = "你好&世界#1";
            form.speak();
            Assert.Equal(new[] { "你好&世界#1" }, speech.Texts);
        }
        // Reset empties TMP, so the next check sees only what the failed request leaves behind.
        Kit.Reset();
        // A JSON error body in place of audio makes getBaiduVoice answer "no", and speak then
        // writes no file.
        using (new FakeServer("application/json", Encoding.UTF8.GetBytes("{\"err_no\":500}")))
        {
            MyVar.SpeechURL = FakeServer.Url;
            string file = Path.Combine(Kit.Dir, "TMP", "none.mp3");
            Assert.Equal("no", MyVar.getBaiduVoice("你好", 0, 0, file));
            form.content = "你好";
            form.speak();
            Assert.Empty(Directory.GetFiles(Path.Combine(Kit.Dir, "TMP")));
        }
    }

    [Fact]
    public void MemoryClearRunsWhileReadingAndCollectsGarbage()
    {
        frmMain form = Start();
        Assert.True(Kit.Get<Timer>(form, "timerClear").Enabled);
        // Full collections are counted before the tick, so any rise proves the tick ran one.
        int collections = GC.CollectionCount(GC.MaxGeneration);
        Kit.Click(form, "timerClear_Tick");
        Assert.True(GC.CollectionCount(GC.MaxGeneration) > collections);
    }
}
