using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CefSharp.WinForms;
using HZH_Controls.Controls;
using Xunit;
using 抖音倒计时;
using 抖音倒计时.Comm;

public class CountdownTests : IDisposable
{
    public CountdownTests()
    {
        Kit.Reset();
    }

    public void Dispose()
    {
        Kit.Reset();
        MyVar.URL = "http://127.0.0.1:18080";
    }

    /// <summary>The form as Load and, behind the licence check, the rest of Shown leave it.</summary>
    private static frmMain Open()
    {
        frmMain form = Kit.Keep(new frmMain());
        Kit.Click(form, "frmMain_Load");
        form.FreshGiftList();
        form.iniLstGiftImage();
        form.iniSet();
        return form;
    }

    private static string Text(frmMain form, string control)
    {
        return Kit.Get<Control>(form, control).Text;
    }

    private static string Digits(frmMain form)
    {
        return Kit.Get<UCLEDNums>(form, "timerNum").Value;
    }

    private static void Tick(frmMain form, string timer)
    {
        Kit.Click(form, timer + "_Tick");
    }

    [Fact]
    public void MainOpensTheCountdownAndTheBrowser()
    {
        frmMain main = null;
        bool browser = false;
        Kit.RunMain(typeof(frmMain).Assembly, dialog =>
        {
            main = Application.OpenForms.OfType<frmMain>().Single();
            browser = Kit.Get<Panel>(main, "panelWeb").Controls[0] is ChromiumWebBrowser;
        });
        Assert.True(browser);
        Assert.True(File.Exists("Voice.data"));
        Assert.True(main.IsDisposed);
    }

    [Fact]
    public void LicenceDialogRefusesCodesAndClosingItEndsTheProgram()
    {
        string wrong = null, empty = null;
        frmMain main = null;
        Kit.RunMain(typeof(frmMain).Assembly, dialog =>
        {
            main = Application.OpenForms.OfType<frmMain>().Single();
            Kit.Get<TextBox>(dialog, "txtCode").Text = "123456";
            Kit.Get<Button>(dialog, "btnOK").PerformClick();
            wrong = Kit.Get<Label>(dialog, "labMessage").Text;
            Assert.True(dialog.Visible);
            Kit.Get<Label>(dialog, "labMessage").Text = "";
            Kit.Get<TextBox>(dialog, "txtCode").Text = "";
            Kit.Get<Button>(dialog, "btnOK").PerformClick();
            empty = Kit.Get<Label>(dialog, "labMessage").Text;
        });
        Assert.Equal("登录码错误", wrong);
        Assert.Equal("登录码错误", empty);
        Assert.True(main.IsDisposed);
    }

    [Fact]
    public void NewerVersionOnTheServerStartsUpdateAndCloses()
    {
        string update = Path.Combine(Kit.Dir, "Update.exe"), marker = Path.Combine(Kit.Dir, "updated");
        File.WriteAllText(update, "#!/bin/sh\ntouch '" + marker + "'\n");
        Process.Start(new ProcessStartInfo("chmod", "+x '" + update + "'") { UseShellExecute = false }).WaitForExit();
        try
        {
            using (new FakeServer("application/json", Encoding.UTF8.GetBytes("[{\"name\":\"抖音倒计时.exe\",\"ver\":\"1.0.0.1\"}]")))
            {
                MyVar.URL = FakeServer.Url;
                bool asked = false;
                Timer guard = new Timer { Interval = 200 };
                guard.Tick += (sender, e) =>
                {
                    foreach (Form dialog in Application.OpenForms.OfType<frmLoginCode>().ToList())
                    {
                        asked = true;
                        dialog.Close();
                    }
                };
                guard.Start();
                frmMain form = Kit.Keep(new frmMain());
                Kit.Click(form, "frmMain_Load");
                // Mono raises Shown even for a form that Load closed.
                Kit.Click(form, "frmMain_Shown");
                guard.Dispose();
                Assert.True(Kit.WaitFor(() => File.Exists(marker)));
                Assert.True(form.IsDisposed);
                Assert.False(asked);
            }
        }
        finally
        {
            File.Delete(update);
            File.Delete(marker);
        }
    }

    [Fact]
    public void UpdateCheckLeavesTheProgramUpWithoutANewerVersionOrUpdateExe()
    {
        frmMain same = Kit.Keep(new frmMain());
        IntPtr handle = same.Handle;
        same.ShengJi();
        Assert.Equal("1.0.0.0", same._ver.ver);
        Assert.False(same.IsDisposed);
        using (new FakeServer("application/json", Encoding.UTF8.GetBytes("[{\"name\":\"抖音倒计时.exe\",\"ver\":\"2.0\"}]")))
        {
            MyVar.URL = FakeServer.Url;
            frmMain newer = Kit.Keep(new frmMain());
            handle = newer.Handle;
            newer.ShengJi();
            Assert.Equal("2.0", newer._ver.ver);
            Assert.False(newer.IsDisposed);
        }
    }

    [Fact]
    public void ShownLoadsTheGiftTableKnownGiftsAndDefaultSettings()
    {
        Kit.SaveBlankImage("1-玫瑰-rose.png");
        frmMain form = Open();
        DataGridView table = Kit.Get<DataGridView>(form, "dgGiftTime");
        Assert.Equal(File.ReadAllLines(Path.Combine(Kit.Dir, "设置", "礼物时间表.txt")).Length, table.Rows.Count);
        Assert.Equal("玫瑰", table.Rows[1].Cells[0].Value);
        Assert.Equal("60", table.Rows[1].Cells[1].Value);
        Assert.Equal("玫瑰", form.lstGiftImg.Single(g => g.String64 == "rose").Name);
        Assert.Equal("感谢 [昵称] 为主播添加了[时间]秒", Text(form, "txtAddTime"));
        Assert.Equal("感谢 [昵称] 为主播减少了[时间]秒", Text(form, "txtDelTime"));
        Assert.Equal("60", Text(form, "txtSec"));
        Assert.Equal("00:30:00", Text(form, "txtTimer"));
    }

    [Fact]
    public void StartRunsTheCountdownAndKeepsTheSettingsForTheNextStart()
    {
        frmMain form = Open();
        Kit.Get<TextBox>(form, "txtTimer").Text = "00:00:10";
        Kit.Get<TextBox>(form, "txtSec").Text = "30";
        Kit.Get<TextBox>(form, "txtAddTime").Text = "谢[昵称]加[时间]";
        Kit.Click(form, "btnStart_BtnClick");
        Assert.Equal(550, form.Width);
        Assert.Equal(10, MyVar.TimeDown);
        Assert.True(Kit.Get<Timer>(form, "timer1").Enabled);
        Assert.True(Kit.Get<Timer>(form, "timerMessage").Enabled);
        Assert.Single(Application.OpenForms.OfType<倒计时管理.frmSetTime>());
        string config = File.ReadAllText(Path.Combine(Kit.Dir, "设置", "Config.txt"));
        Assert.Contains("[设置]", config);
        Assert.Contains("初始时间=00:00:10", config);
        Assert.Contains("默认秒数=30", config);

        frmMain again = Open();
        Assert.Equal("00:00:10", Text(again, "txtTimer"));
        Assert.Equal("30", Text(again, "txtSec"));
        Assert.Equal("谢[昵称]加[时间]", Text(again, "txtAddTime"));
        Assert.Equal("感谢 [昵称] 为主播减少了[时间]秒", Text(again, "txtDelTime"));
    }

    [Fact]
    public void CountdownTakesOneSecondATick()
    {
        frmMain form = Open();
        MyVar.TimeDown = 3725;
        Tick(form, "timer1");
        Assert.Equal(3724, MyVar.TimeDown);
        Assert.Equal("01:02:04", Digits(form));
        Assert.Equal(114, Kit.Get<UCLEDNums>(form, "timerNum").Left);
    }

    [Fact]
    public void CountdownShowsDaysClampsAtZeroAndHidesTheGiftText()
    {
        frmMain form = Open();
        MyVar.TimeDown = 2 * 86400 + 61;
        Tick(form, "timer1");
        Assert.Equal("02", Kit.Get<UCLEDNums>(form, "labDay").Value);
        Assert.Equal(197, Kit.Get<UCLEDNums>(form, "timerNum").Left);
        Assert.Equal("00:01:00", Digits(form));

        int played = Kit.Output.ToString().Split('\n').Count(line => line.StartsWith("WaveOut: played"));
        MyVar.TimeDown = 1;
        Tick(form, "timer1");
        Assert.Equal("00:00:00", Digits(form));
        Assert.Equal(114, Kit.Get<UCLEDNums>(form, "timerNum").Left);
        MyVar.TimeDown = -20;
        Tick(form, "timer1");
        Assert.Equal(0, MyVar.TimeDown);
        Assert.Equal("00:00:00", Digits(form));
        Assert.True(Kit.WaitFor(() => Kit.Output.ToString().Split('\n').Count(line => line.StartsWith("WaveOut: played")) >= played + 2));

        // A zero sound that cannot be played leaves the program running.
        string sound = Path.Combine(Kit.Dir, "设置", "回零.mp3");
        File.Move(sound, sound + ".away");
        try
        {
            MyVar.TimeDown = 1;
            Tick(form, "timer1");
            Assert.True(Kit.WaitFor(() => Kit.Output.ToString().Contains("播放：")));
        }
        finally
        {
            File.Move(sound + ".away", sound);
        }

        DateTime shown = DateTime.Now.AddSeconds(-9);
        form.CoolSW = shown;
        Tick(form, "timer1");
        Assert.Equal(shown, form.CoolSW);
        form.CoolSW = DateTime.Now.AddSeconds(-10);
        Tick(form, "timer1");
        Assert.True(form.CoolSW > shown);
        Assert.False(Kit.Get<Control>(form, "txtGift").Visible);
    }

    [Fact]
    public void GiftInTheChatAddsItsTableTimeTimesItsCount()
    {
        Kit.SaveBlankImage("1-小心心-heart.png");
        frmMain form = Open();
        Kit.Click(form, "btnStart_BtnClick");
        // The page's last item is passed over until another follows it.
        Kit.Page(Kit.GiftLine("g1", "小明", "heart", 3));
        Tick(form, "timerMessage");
        Assert.Equal(30 * 60, MyVar.TimeDown);
        Kit.Page(Kit.GiftLine("g1", "小明", "heart", 3) + Kit.End);
        Tick(form, "timerMessage");
        Assert.Equal(30 * 60 + 30, MyVar.TimeDown);
        Assert.Equal("感谢 小明 为主播添加了30秒", Text(form, "txtGift"));
        Tick(form, "timerMessage");
        Assert.Equal(30 * 60 + 30, MyVar.TimeDown);
    }

    [Fact]
    public void GiftTimeComesFromTheTableOrTheDefaultAndMayBeNegative()
    {
        Kit.SaveBlankImage("1-棒棒糖-candy.png");
        Kit.SaveBlankImage("1-飞机-plane.png");
        frmMain form = Open();
        Kit.Click(form, "btnStart_BtnClick");
        Kit.Page(Kit.GiftLine("g1", "小明明明明明明", "candy", 2) + Kit.End);
        Tick(form, "timerMessage");
        Assert.Equal(30 * 60 - 60, MyVar.TimeDown);
        Assert.Equal("感谢 小明明明明... 为主播减少了60秒", Text(form, "txtGift"));
        Kit.Page(Kit.GiftLine("g2", "小红", "plane", 1) + Kit.GiftLine("g1", "小明", "candy", 2) + Kit.End);
        Tick(form, "timerMessage");
        Assert.Equal(30 * 60, MyVar.TimeDown);
        Assert.Equal("感谢 小红 为主播添加了60秒", Text(form, "txtGift"));
    }

    [Fact]
    public void UnknownPanelAndOverlayGiftImagesAreSavedToGift()
    {
        frmMain form = Open();
        Kit.Click(form, "btnStart_BtnClick");
        string panel = "<div class=\"gift\"><img src=\"" + Kit.Img("rose") + "\"><div>玫瑰</div><div>1抖币</div><img src=\"" + Kit.Img("rose") + "\">赠送</div>";
        Kit.Page(panel + Kit.Overlay("小明", "heart", "小心心") + Kit.GiftLine("g1", "小红", "ufo", 1) + Kit.End);
        Tick(form, "timerMessage");
        string[] saved = Directory.GetFiles(Path.Combine(Kit.Dir, "gift")).Select(Path.GetFileName).OrderBy(name => name).ToArray();
        Assert.Equal(new[] { "0-小心心-heart.png", "0-未知礼物-ufo.png", "1-玫瑰-rose.png" }, saved);
        Assert.Equal(30 * 60 + 60, MyVar.TimeDown);
    }

    [Fact]
    public void EditedGiftTimeIsSavedAndRefreshReloadsIt()
    {
        string file = Path.Combine(Kit.Dir, "设置", "礼物时间表.txt");
        string[] before = File.ReadAllLines(file);
        try
        {
            frmMain form = Open();
            DataGridView table = Kit.Get<DataGridView>(form, "dgGiftTime");
            table.Rows[1].Cells[1].Value = "90";
            Kit.Call(form, "dgGiftTime_CellEndEdit", table, new DataGridViewCellEventArgs(1, 1));
            Assert.Equal("玫瑰=90", File.ReadAllLines(file)[1]);
            File.WriteAllLines(file, before.Concat(new[] { "火箭=600" }));
            Kit.Click(form, "btnFreshGiftList_BtnClick");
            Assert.Equal(before.Length + 1, table.Rows.Count);
            Assert.Equal(600, form.GetTimeByGiftName("火箭"));
        }
        finally
        {
            File.WriteAllLines(file, before);
        }
    }

    [Fact]
    public void ChosenColourRecoloursDigitsButtonsAndTexts()
    {
        frmMain form = Open();
        ColorDialog dialog = Kit.Get<ColorDialog>(form, "colorDialog1");
        dialog.Color = System.Drawing.Color.Red;
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
        timer.Tick += (sender, e) =>
        {
            Form open = Application.OpenForms.Cast<Form>().LastOrDefault(f => !(f is frmMain));
            if (open != null)
            {
                timer.Stop();
                open.DialogResult = DialogResult.OK;
            }
        };
        timer.Start();
        Kit.Click(form, "btnColor_BtnClick");
        Assert.Equal(System.Drawing.Color.Red, Kit.Get<UCLEDNums>(form, "timerNum").ForeColor);
        Assert.Equal(System.Drawing.Color.Red, Kit.Get<UCBtnExt>(form, "btnStart").FillColor);
        Assert.Equal(System.Drawing.Color.Red, Kit.Get<Control>(form, "txtGift").ForeColor);
    }

    [Fact]
    public void SetTimeFormMovesTheRunningCountdown()
    {
        frmMain form = Open();
        Kit.Click(form, "btnStart_BtnClick");
        Form setTime = Application.OpenForms.OfType<倒计时管理.frmSetTime>().Single();
        Kit.Get<TextBox>(setTime, "txtSeconds").Text = "100";
        Kit.Get<Button>(setTime, "btnAdd").PerformClick();
        Tick(form, "timer1");
        Assert.Equal("00:31:39", Digits(form));
        Kit.Get<Button>(setTime, "btnDel").PerformClick();
        Kit.Get<Button>(setTime, "btnDel").PerformClick();
        Tick(form, "timer1");
        Assert.Equal("00:28:18", Digits(form));
    }

    [Fact]
    public void MemoryClearCollectsGarbage()
    {
        frmMain form = Open();
        Assert.True(Kit.Get<Timer>(form, "timerClear").Enabled);
        int collections = GC.CollectionCount(GC.MaxGeneration);
        Tick(form, "timerClear");
        Assert.True(GC.CollectionCount(GC.MaxGeneration) > collections);
    }
}
