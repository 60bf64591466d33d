/*
 * Runs a live-stream countdown: an embedded Chromium browser shows the stream page, a half-second
 * timer pulls that page's HTML, and gift messages found in it add or remove seconds from the
 * shared MyVar.TimeDown counter using the gift-to-seconds grid. A one-second timer counts TimeDown
 * down, redraws the LED digits and hides the gift banner ten seconds after it was last set. Gift
 * icons are downloaded into the gift folder under names of the form price-name-key, and those
 * names are loaded into lstGiftImg so later messages can be matched to a gift by the key cut from
 * the icon URL. Load checks for an update, reads Voice.data and starts the browser; Shown checks
 * the login code, then loads the gift table, the icon cache and the saved settings, which Start
 * writes back to Config.txt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using HZH_Controls.Controls;
using Newtonsoft.Json;
using NAudio.Wave;
using 抖音倒计时.Comm;

namespace 抖音倒计时
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Called by ClearMemory on each browser subprocess, to trim that process's working set.
        /// </summary>
        [DllImport("psapi.dll", EntryPoint = "EmptyWorkingSet")]
        private static extern int EmptyWorkingSet(IntPtr hwProc);

        [DllImport("user32.dll", EntryPoint = "GetForegroundWindow")]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll ", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);
        /// <summary>
        /// GetDC and ReleaseDC are used as a pair in DCShow; every device context taken from GetDC
        /// is handed back to ReleaseDC.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetDC(IntPtr hWnd);
        [DllImport("user32.dll")]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hdc);
        /// <summary>
        /// Replaced by getVer with the server entry whose name matches a file in the startup
        /// folder; ShengJi reads its ver field.
        /// </summary>
        public TVer _ver = new TVer();
        /// <summary>
        /// Filled from Voice.data in Load; if deserialization throws, the assignment is skipped and
        /// the empty list stays.
        /// </summary>
        public ArrayList VoiceSet = new ArrayList();
        /// <summary>
        /// Supplies the speed and voice type passed to MyVar.getBaiduVoice in speak.
        /// </summary>
        public TVoice voice = new TVoice();
        /// <summary>
        /// Read from Set.data in Shown; only its first entry is compared with the server's login
        /// code.
        /// </summary>
        public ArrayList LoginCode = new ArrayList();
        /// <summary>
        /// Text handed to the speak thread. speak clears it when it finishes, and its playback loop
        /// stops as soon as it becomes empty, so clearing it from elsewhere cuts playback short.
        /// </summary>
        public string content = "";
        public bool isStart = false;
        /// <summary>
        /// Time the gift banner was last shown or checked; timer1_Tick hides the banner once ten
        /// seconds have passed since this time.
        /// </summary>
        public DateTime CoolSW = DateTime.Now;
        /// <summary>
        /// Receives gifts whose icon key was not yet in lstGiftImg, with Price 0 because the chat
        /// message carries no price.
        /// </summary>
        public List<GiftInfo> lstGiftInfo = new List<GiftInfo>();
        public List<GiftInfo> lstNewGiftInfo = new List<GiftInfo>();
        /// <summary>
        /// Newline-separated record of data-id values already handled, checked with Contains so a
        /// chat item is processed only once per run.
        /// </summary>
        public string DataIdHistory = "";
        /// <summary>
        /// Collects, one per line, each new icon URL found in the overlay scan.
        /// </summary>
        public string GetImgUrlTmp = "";
        public string[] AutoSpeaklines;
        public string PublicSpeak;
        public bool isProcess = false;
        /// <summary>
        /// Created once in iniWeb; timerMessage_Tick reads its HTML and DanMu runs script in it.
        /// </summary>
        public ChromiumWebBrowser webView;
        /// <summary>
        /// Last welcome line sent, so the same welcome text is not sent twice in a row.
        /// </summary>
        string lastIn = "";
        string lastGift = "";
        /// <summary>
        /// Cache of known gift icons keyed by String64, the last path segment of the icon URL. It
        /// is filled from the gift folder at startup and grows as new icons are seen; GiftMessage
        /// resolves gift names through it.
        /// </summary>
        public List<GiftInfo> lstGiftImg = new List<GiftInfo>();
        /// <summary>
        /// Newline-separated log of "nick:message" pairs already written by Message; a pair already
        /// present is not logged again.
        /// </summary>
        public string LastContent = "";

        public frmMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs the startup steps in order: hotkeys, memory trimming, update check, voice settings,
        /// then the browser.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            // Registers four system-wide hotkeys, Alt+Q, Alt+W, Alt+E and Alt+R, on this window's
            // handle under ids 100 to 103.
            HotKey.RegisterHotKey(Handle, 100, HotKey.KeyModifiers.Alt, Keys.Q);
            HotKey.RegisterHotKey(Handle, 101, HotKey.KeyModifiers.Alt, Keys.W);
            HotKey.RegisterHotKey(Handle, 102, HotKey.KeyModifiers.Alt, Keys.E);
            HotKey.RegisterHotKey(Handle, 103, HotKey.KeyModifiers.Alt, Keys.R);

            // timerClear fires every 5000 ms, so ClearMemory runs every five seconds from now on.
            timerClear.Enabled = true;

            // ShengJi may start Update.exe and close the form; the rest of Load still runs after
            // that call returns, which is why Shown checks IsDisposed.
            ShengJi();

            //加载语音设置
            FileStream fs = new FileStream("Voice.data", FileMode.OpenOrCreate);
            BinaryFormatter bf = new BinaryFormatter();
            try
            {
                VoiceSet = bf.Deserialize(fs) as ArrayList;
            }
            catch { }
            fs.Close();

            iniWeb();
        }

        /// <summary>
        /// Builds the one browser control and docks it in panelWeb. CefSharp allows Cef.Initialize
        /// once per process, and it has to come before the ChromiumWebBrowser is constructed below.
        /// </summary>
        public void iniWeb()
        {
            CefSettings settings = new CefSettings();
            settings.CefCommandLineArgs.Add("enable-media-stream", "1"); //开启媒体流
            settings.CefCommandLineArgs.Add("disable-gpu", "1"); //   disable-gpu 不开启显卡硬件加速模式
            settings.CefCommandLineArgs.Add("no-proxy-server", "1"); //   不使用代理服务器
            settings.Locale = "zh-CN";
            // The cache folder is taken from the working directory, not StartupPath, so starting
            // the program from another directory uses a different cache and cookie store.
            settings.CachePath = Directory.GetCurrentDirectory() + "\\Cache"; //启用缓存
            settings.PersistSessionCookies = true; //持久化cookie         

            Cef.Initialize(settings);
            webView = new ChromiumWebBrowser("https://live.douyin.com", null)
            {
                Dock = DockStyle.Fill,
            };
            webView.LifeSpanHandler = new OpenPageSelf();
            panelWeb.Controls.Add(webView);

        }


        /// <summary>
        /// Appends a line to the hidden log box. Reassigning the whole Text on every call makes
        /// each append cost grow with the log's length.
        /// </summary>
        public void AppendText(string text)
        {
            richTextBox1.Text += text + "\r\n";
            richTextBox1.Focus();
            richTextBox1.ScrollToCaret();
        }

        /// <summary>
        /// Scrapes the page each half second. Application.DoEvents inside the body can run another
        /// Tick on the same UI thread, and the isProcess flag makes such a nested tick return at
        /// once.
        /// </summary>
        private void timerMessage_Tick(object sender, EventArgs e)
        {
            if (!isProcess)
            {
                isProcess = true;
                try
                {
                    string html;
                    StringBuilder js = new StringBuilder();
                    js.AppendLine("function tempFunction() {");
                    js.AppendLine(" return document.getElementsByTagName('html')[0].innerHTML; ");
                    js.AppendLine("}");
                    js.AppendLine("tempFunction();");
                    Application.DoEvents();
                    // Runs the script in the first frame and gets back the markup of the html
                    // element. Reading task.Result blocks the UI thread until the script finishes.
                    Task<JavascriptResponse> task = webView.GetBrowser().GetFrame(webView.GetBrowser().GetFrameNames()[0]).EvaluateScriptAsync(js.ToString(), "about:blank");
                    if (!task.IsFaulted)
                    {
                        var response = task.Result;
                        if (response.Success)
                        {
                            if (response.Result != null)
                            {
                                html = response.Result.ToString();
                                try
                                {
                                    // Turns percent-escapes in the markup into text; if decoding
                                    // fails, the raw HTML is kept and parsing goes on.
                                    html = HttpUtility.UrlDecode(html, Encoding.UTF8);
                                }
                                catch (Exception amg)
                                {
                                    Console.WriteLine("转码错误:" + amg.Message);
                                }

                                // Gift-panel icons, the ones with prices, are cached before the
                                // chat is parsed, so GiftMessage can already resolve their names.
                                SaveGiftInfo(html);
                                string giftMes = html;
                                try
                                {
                                    // Removing every '~' first guarantees the only '~' in the
                                    // string are the separators put in by the next Replace; the
                                    // same remove-then-mark-then-split step recurs throughout this
                                    // file. Only the first overlay item, segment [1], is looked
                                    // at, cut off where "/xg-danmu" starts.
                                    string[] giftMesArr = giftMes.Replace("~", "").Replace("xgplayer-danmu danmu", "~").Split('~');
                                    if (giftMesArr.Length > 1)
                                    {
                                        giftMes = giftMesArr[1].Replace("/xg-danmu", "~").Split('~')[0];
                                        if ((giftMes.Contains("送出了") || giftMes.Contains("送出")) || giftMes.Contains("送了"))
                                        {
                                            // Splitting on "https:" makes every piece after the
                                            // first start with an icon URL, which ends at the
                                            // first double quote; "~" is put before "tplv" so the
                                            // key cut below can be found.
                                            string[] imgsArr = giftMes.Replace("~", "").Replace("https:", "^").Split('^');
                                            for (int i = 1; i < imgsArr.Length; i++)
                                            {
                                                Application.DoEvents();
                                                string imgurl = "https:" + imgsArr[i].Split('"')[0].Replace("tplv", "~tplv");
                                                // The key is the last '/' segment once "~",
                                                // "tplv-obj" and ".png" are removed; for example
                                                // ".../abc123~tplv-obj.png" gives "abc123". The
                                                // index comes from a string with slightly different
                                                // removals, but none of the removed text holds a
                                                // '/', so both strings split into the same number of
                                                // segments.
                                                string string64 = imgurl.Replace("~", "").Replace("tplv-obj", "").Replace(".png", "").Split('/')[imgurl.Replace("~", "").Replace("tplv-obj.png", "").Replace(".png", "").Split('/').Length - 1];
                                                if (lstGiftImg.Where(g => g.String64 == string64).ToList().Count == 0)
                                                {
                                                    GetImgUrlTmp += "\r\n" + imgurl;
                                                    // The gift name is the text after "&nbsp;" up to the
                                                    // next '<', with the gift verbs taken out; for
                                                    // example "&nbsp;送出了小心心<" gives "小心心".
                                                    string[] giftImgArr = imgsArr[i].Replace("~", "").Replace("&nbsp;", "~").Split('~');
                                                    if (giftImgArr.Length > 1)
                                                    {
                                                        string giftName = giftImgArr[1].Split('<')[0];
                                                        giftName = giftName.Replace("送出了", "").Replace("送出", "").Replace("送了", "");
                                                        // The overlay shows no price, so the icon is saved
                                                        // with price "0" as "0-name-key.png".
                                                        SavePhotoFromUrl28(imgurl, giftName, string64, "0");

                                                        lstGiftImg.Add(new GiftInfo { Url = imgurl, Name = giftName, String64 = string64 });
                                                        Console.WriteLine(giftName);
                                                    }
                                                }
                                            }

                                        }
                                    }
                                }
                                catch (Exception exg)
                                {
                                    Console.WriteLine("保存礼物图片失败：" + exg.Message);
                                }
                                // Chat items start at each data-id attribute; segment [0] is the
                                // text before the first one and is skipped.
                                if (html.Contains("data-id=\""))
                                {
                                    //一次解析
                                    string[] datas = html.Replace("~", "").Replace("data-id=\"", "~").Split('~');
                                    if (datas.Length > 1)
                                    {
                                        //反序解析
                                        for (int i = datas.Length - 1; i > 0; i--)
                                        {
                                            string data_id = datas[i].Split('"')[0];
                                            try
                                            {
                                                Application.DoEvents();
                                                //避免重复解析
                                                try
                                                {
                                                    // The last item is read once another follows it.
                                                    if (!DataIdHistory.Contains(data_id) && i < datas.Length - 1)
                                                    {
                                                        // The id is recorded before it is parsed, so a
                                                        // message that makes GiftMessage throw is not tried
                                                        // again.
                                                        DataIdHistory += data_id + "\r\n";
                                                        // Entry notices containing 来了 are skipped even when
                                                        // they also contain a gift word.
                                                        if (datas[i].Contains("来了"))//进场消息不处理
                                                        {
                                                        }
                                                        else
                                                        {
                                                            if ((datas[i].Contains("送出了") || datas[i].Contains("送出")) || datas[i].Contains("送了"))
                                                            {
                                                                GiftMessage(data_id, datas[i]);
                                                            }
                                                        }
                                                    }

                                                }

                                                catch
                                                { Console.WriteLine("解析消息错误"); }
                                            }
                                            catch { }
                                        }
                                    }
                                }


                            }
                        }
                    }
                    Thread.Sleep(10);
                }
                catch { }
                // Reset outside the try, so an exception inside the scrape cannot leave the guard
                // set and stop all later ticks.
                isProcess = false;
            }
        }
        /// <summary>
        /// Caches icons from the gift panel, where each gift's block comes before a "赠送" marker.
        /// Every segment except the last one split off is handled in its own try, so a malformed
        /// block only skips that gift.
        /// </summary>
        public void SaveGiftInfo(string html)
        {
            try
            {
                if (html.Contains("赠送"))
                {
                    string[] giftMesArr = html.Replace("^", "").Replace("赠送", "^").Split('^');
                    for (int i = 0; i < giftMesArr.Length - 1; i++)
                    {
                        try
                        {
                            string[] imgsArr = giftMesArr[i].Replace("^", "").Replace("https", "^").Split('^');
                            // The icon URL is the last "https" piece of the block, up to the next
                            // double quote; the colon stays inside the piece, so only "https" is
                            // put back.
                            string imgurl = "https" + imgsArr[imgsArr.Length - 1].Split('"')[0];
                            //String64
                            string string64 = imgurl.Replace("~", "").Replace("tplv-obj", "").Replace(".png", "").Split('/')[imgurl.Replace("~", "").Replace("tplv-obj.png", "").Replace(".png", "").Split('/').Length - 1];

                            if (lstGiftImg.Where(g => g.String64 == string64).ToList().Count == 0)
                            {
                                // Price and name come from the piece before the last 抖币. For
                                // example "<div>玫瑰</div><span>1" split on '>' gives a price of "1"
                                // (last field) and a name of "玫瑰" (third field from the end, cut
                                // at '<'). A block with no 抖币 makes the index negative, and the
                                // catch skips it.
                                string[] imgPriceArr = giftMesArr[i].Replace("^", "").Replace("抖币", "^").Split('^');
                                string price = imgPriceArr[imgPriceArr.Length - 2].Split('>')[imgPriceArr[imgPriceArr.Length - 2].Split('>').Length - 1];
                                string name = imgPriceArr[imgPriceArr.Length - 2];
                                string nameN = name.Split('>')[name.Split('>').Length - 3].Split('<')[0];
                                SavePhotoFromUrl28(imgurl, nameN, string64, price);

                                lstGiftImg.Add(new GiftInfo { Url = imgurl, Name = nameN, String64 = string64 });
                                Console.WriteLine(nameN);
                            }
                        }
                        catch
                        {
                        }
                    }

                }
            }
            catch
            { }
        }
        /// <summary>
        /// Pulls one chat line out of an item: the text after the emoji-text class marker up to
        /// '&lt;', and the nickname after the last '&gt;' before the first "：&lt;". A pair already
        /// in LastContent is not logged again.
        /// </summary>
        public void Message(string data_id, string Level, string html)
        {
            if (html.Replace("~", "").Replace("webcast-chatroom___content-with-emoji-text\">", "~").Split('~').Length > 1)
            {
                //接收信息
                string message = html.Replace("~", "").Replace("webcast-chatroom___content-with-emoji-text\">", "~").Split('~')[1].Split('<')[0];
                //接收昵称
                string[] nicknameArr = html.Replace("~", "").Replace("：<", "~").Split('~')[0].Split('>');
                string nickName = nicknameArr[nicknameArr.Length - 1];
                if (!LastContent.Contains(nickName + ":" + message))
                {
                    LastContent += "\r\n" + nickName + ":" + message;
                    //写数据库
                    try
                    {
                        // Writes the time as yyyy-MM-dd HH:mm:ss and type 弹幕, and doubles single
                        // quotes so the text stays inside its SQL string literal.
                        DataBase.Query("insert into MessageLog (MessTime,MessType,MessContent) values ('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','弹幕','" + (nickName + ":" + message).Replace("'", "''") + "')");
                    }
                    catch
                    {
                        content = "";
                    }
                }
            }
        }

        /// <summary>
        /// Keeps only characters from U+4E00 to U+9FA5, the basic CJK ideograph block; for example
        /// "abc中文1" gives "中文", and full-width punctuation is dropped too.
        /// </summary>
        public static string KeepChinese(string str)
        {
            string cnstr = "";
            for (int i = 0; i < str.Length; i++)
            {
                if ((str[i] >= 0x4e00) && (str[i] <= 0x9fa5))
                {
                    cnstr += str[i];
                }
            }
            return cnstr;
        }

        /// <summary>
        /// Reads a nickname from an entry notice and sends a random welcome line for it. The
        /// nickname is the text of the first span after "user_grade_level_"; when that is blank, a
        /// later span is read instead and no welcome is sent.
        /// </summary>
        public void InMessage(string data_id, string Level, string html)
        {
            string[] inMes = html.Replace("~", "").Replace("user_grade_level_", "~").Split('~');
            if (inMes.Length > 1)
            {
                string[] nickname = inMes[1].Replace("span class=\"", "~").Split('~');
                if (nickname.Length > 1)
                {
                    string nickName = nickname[1].Split('>')[1].Split('<')[0];
                    //判断是否是声望
                    if (nickName.Trim() == "")
                    {
                        nickName = nickname[4].Split('>')[1].Split('<')[0];
                    }
                    else
                    {
                        // Encoding.Default is the system ANSI code page, so this file must be
                        // saved in that encoding. Random.Next upper bound is exclusive, so any
                        // line can be picked, and "[名称]" in it is replaced by the nickname.
                        string[] welcomeSpeak = File.ReadAllLines(Application.StartupPath + "\\设置\\欢迎话术.txt", Encoding.Default);
                        Random rm = new Random();
                        int rmIndex = rm.Next(0, welcomeSpeak.Length);
                        content = welcomeSpeak[rmIndex].Replace("[名称]", nickName);
                        if (lastIn != content)
                        {
                            lastIn = content;
                            DanMu(content);
                        }
                    }
                    Console.WriteLine(nickName + "  来了");
                }
            }
        }
        /// <summary>
        /// Applies one gift message to the countdown. The nickname is the text after the last
        /// '&gt;' before the first full-width colon, and the count is the text after
        /// "&amp;nbsp;×&amp;nbsp;" up to '&lt;'. With a grid row 玫瑰=10 and a count of 3, TimeDown
        /// gains 30 and the add template shows 30 in place of [时间].
        /// </summary>
        public void GiftMessage(string data_id, string html)
        {
            try
            {
                string[] nicknameArr = html.Replace("~", "").Replace("：", "~").Split('~')[0].Split('>');
                string nickName = nicknameArr[nicknameArr.Length - 1];
                string[] giftArr = html.Replace("~", "").Replace("&nbsp;×&nbsp;", "~").Split('~');
                if (giftArr.Length > 0)
                {
                    string giftImagUrl = "";
                    string giftName = "";
                    string sec = "0";
                    string num = giftArr[1].Split('<')[0];
                    string[] imgsArr = html.Replace("~", "").Replace("https:", "^").Split('^');
                    // The last "https:" piece holds this message's icon; its key is cut the same
                    // way as in timerMessage_Tick and looked up in lstGiftImg to get the name.
                    giftImagUrl = "https:" + imgsArr[imgsArr.Length - 1].Split('"')[0].Replace("tplv", "~tplv");
                    //String64
                    string string64 = giftImagUrl.Replace("~", "").Replace("tplv-obj", "").Replace(".png", "").Split('/')[giftImagUrl.Replace("~", "").Replace("tplv-obj.png", "").Replace(".png", "").Split('/').Length - 1];
                    List<GiftInfo> lstMatch = lstGiftImg.Where(a => a.String64 == string64).ToList();
                    if (lstMatch.Count > 0)
                    {
                        giftName = lstMatch[0].Name;
                    }

                    // An unresolved icon leaves giftName empty, so unless the grid has a row with
                    // an empty name, GetTimeByGiftName returns the default seconds from txtSec.
                    int sw = GetTimeByGiftName(giftName);
                    MyVar.TimeDown += sw * int.Parse(num);
                    Text = nickName + " " + giftName + " x " + num;
                    // Unknown icons are saved as "0-未知礼物-key.png". The key is not added to
                    // lstGiftImg here, so each repeat of such a gift downloads the icon again over
                    // the same file.
                    if (giftName == "")
                    {
                        Console.WriteLine(giftImagUrl);
                        SavePhotoFromUrl28(giftImagUrl, "未知礼物", string64, "0");
                    }
                    // Nicknames longer than five characters are cut to five plus "..." before
                    // going into the banner.
                    nickName = nickName.Length > 5 ? nickName.Substring(0, 5) + "..." : nickName;
                    // A positive value plays the add sound and uses the add template; a negative
                    // one plays the subtract sound and shows the absolute amount. With zero, no
                    // sound plays and the banner keeps its old text but is still shown again.
                    if (sw > 0)
                    {
                        Mp3Helper.PlayMp3(Application.StartupPath + "\\设置\\加时.mp3");
                        txtGift.Text = txtAddTime.Text.Replace("[昵称]", nickName).Replace("[时间]", (sw * int.Parse(num)).ToString());
                    }
                    else if (sw < 0)
                    {
                        Mp3Helper.PlayMp3(Application.StartupPath + "\\设置\\减时.mp3");
                        txtGift.Text = txtDelTime.Text.Replace("[昵称]", nickName).Replace("[时间]", Math.Abs(sw * int.Parse(num)).ToString());
                    }
                    CoolSW = DateTime.Now;
                    txtGift.Visible = true;

                    if (lstMatch.Count == 0)
                    {
                        lstGiftInfo.Add(new GiftInfo { Url = giftImagUrl, Price = int.Parse(sec), Name = giftName });
                    }
                    Application.DoEvents();
                }
            }
            catch (Exception exgs)
            {
                Console.WriteLine("解析礼物：" + exgs.Message);
            }
        }

        /// <summary>
        /// Returns the seconds for a gift name: the first grid row whose column 0 equals the name
        /// wins, and with no match the default from txtSec is used. Both texts must parse as
        /// integers, or int.Parse throws to the caller.
        /// </summary>
        public int GetTimeByGiftName(string Name)
        {
            int SetSec = int.Parse(txtSec.Text);
            for (int i = 0; i < dgGiftTime.Rows.Count; i++)
            {
                if (dgGiftTime.Rows[i].Cells[0].Value.ToString() == Name)
                {
                    SetSec = int.Parse(dgGiftTime.Rows[i].Cells[1].Value.ToString());
                    break;
                }
            }
            return SetSec;
        }

        /// <summary>
        /// Downloads a URL to tmp.png with a three-second timeout. Responses whose content type
        /// starts with "text/" are not saved, and any failure returns false.
        /// </summary>
        public bool SavePhotoFromUrl(string Url)
        {
            bool saved = false;
            WebResponse imgResponse = null;
            Stream imgStream = null;
            try
            {
                HttpWebRequest imgRequest = (HttpWebRequest)WebRequest.Create(Url);
                imgRequest.Timeout = 3000;
                imgResponse = imgRequest.GetResponse();
                imgStream = imgResponse.GetResponseStream();
                if (!imgResponse.ContentType.ToLower().StartsWith("text/"))
                {
                    saved = SaveBinaryFile(imgResponse, Application.StartupPath + "\\tmp.png");
                }
            }
            catch
            {
            }
            finally
            {
                //释放   
                imgStream?.Close();
            }
            return saved;
        }
        /// <summary>
        /// Scales by the smaller of the width and height ratios, so the result fits inside size and
        /// keeps the aspect ratio. For example 200×100 into 50×50 gives ratios 0.25 and 0.5, so
        /// 0.25 is used and the result is 50×25; the int casts drop fractions.
        /// </summary>
        private static Image resizeImage(Image imgToResize, Size size)
        {
            int sourceWidth = imgToResize.Width;
            int sourceHeight = imgToResize.Height;

            float nPercent = 0;
            float nPercentW = 0;
            float nPercentH = 0;

            nPercentW = ((float)size.Width / (float)sourceWidth);
            nPercentH = ((float)size.Height / (float)sourceHeight);

            if (nPercentH < nPercentW)
                nPercent = nPercentH;
            else
                nPercent = nPercentW;

            int destWidth = (int)(sourceWidth * nPercent);
            int destHeight = (int)(sourceHeight * nPercent);

            Bitmap b = new Bitmap(destWidth, destHeight);
            Graphics g = Graphics.FromImage(b);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            g.DrawImage(imgToResize, 0, 0, destWidth, destHeight);
            g.Dispose();

            return b;
        }

        /// <summary>
        /// Downloads a gift icon into the gift folder as "price-name-key.png"; iniLstGiftImage
        /// later splits these names on '-' and reads field 1 as the name and field 2 as the key.
        /// </summary>
        public bool SavePhotoFromUrl28(string Url, string giftname, string string64, string price)
        {
            bool saved = false;
            WebResponse imgResponse = null;
            Stream imgStream = null;
            try
            {
                HttpWebRequest imgRequest = (HttpWebRequest)WebRequest.Create(Url);
                imgRequest.Timeout = 3000;
                imgResponse = imgRequest.GetResponse();
                imgStream = imgResponse.GetResponseStream();
                if (!imgResponse.ContentType.ToLower().StartsWith("text/"))
                {
                    string giftFolder = Path.GetFullPath(Application.StartupPath + "\\gift");
                    string giftFile = Path.GetFullPath(Path.Combine(giftFolder, price + "-" + giftname + "-" + string64 + ".png"));
                    // Path.GetFullPath resolves any ".." or separators in the gift name; the file
                    // is written only when the resolved path's directory is the gift folder
                    // itself.
                    if (string.Equals(Path.GetDirectoryName(giftFile), giftFolder.TrimEnd('\\'), StringComparison.OrdinalIgnoreCase))
                    {
                        saved = SaveBinaryFile(imgResponse, giftFile);
                    }
                }
            }
            catch
            {
            }
            finally
            {
                //释放
                imgStream?.Close();
            }
            return saved;
        }

        /// <summary>
        /// Re-encodes tmp.png as PNG, converts it to base64 and returns the name of the first
        /// lstGiftImg entry whose String64 equals that whole string, or "" when none does. The
        /// image is disposed right after encoding, which releases the lock Image.FromFile holds on
        /// the file.
        /// </summary>
        public string ComparePng()
        {
            string tmpPath = Application.StartupPath + "\\tmp.png";
            string tmp = "";
            Image image = Image.FromFile(tmpPath);
            Application.DoEvents();
            MemoryStream ms = new MemoryStream();
            image.Save(ms, ImageFormat.Png);
            image.Dispose();
            string raw = Convert.ToBase64String(ms.ToArray());
            foreach (GiftInfo l in lstGiftImg)
            {
                if (ImageCompareString(raw, l.String64))
                {
                    tmp = l.Name.Replace(".png", "");
                    break;
                }
            }
            return tmp;
        }

        /// <summary>
        /// Compares tmp28.png with every file in the gift folder through their PNG encodings. The
        /// first match returns that file's name without ".png"; with no match, a copy is stored as
        /// "1未知礼物" plus a timestamp.
        /// </summary>
        public string ComparePng28(string giftname)
        {
            string tmpPath = Application.StartupPath + "\\tmp28.png";
            string tmp = "";
            DirectoryInfo theFolder = new DirectoryInfo(Application.StartupPath + "\\gift");
            FileInfo[] files = theFolder.GetFiles();
            using (Image tmpImage = Image.FromFile(tmpPath))
            {
                for (int i = 0; i < files.Length; i++)
                {
                    using (Image giftImage = Image.FromFile(files[i].FullName))
                    {
                        if (ImageCompareString(tmpImage, giftImage))
                        {
                            tmp = files[i].Name.Replace(".png", "");
                            break;
                        }
                    }
                }
            }
            if (tmp == "")
            {
                File.Copy(tmpPath, Application.StartupPath + "\\gift\\1未知礼物" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".png");
            }
            return tmp;
        }



        /// <summary>
        /// Takes a histogram of a bitmap and changes the bitmap as it goes. The first pass computes
        /// luma as 0.299R + 0.587G + 0.114B and writes a remapped gray back to each pixel: 1 to 149
        /// gain 100 and values above 150 lose 150, so 100 becomes 200 and 200 becomes 50, while 0
        /// and 150 stay the same.
        /// </summary>
        public unsafe int[] GetHistogram(Bitmap img)
        {
            Color c;
            int Iavg;
            int[] grayValues = new int[1111024];
            int grayCount = 0;

            for (int i = 0; i < img.Width; i++)
            {
                for (int j = 0; j < img.Height; j++)
                {
                    c = img.GetPixel(i, j);
                    Iavg = (int)(c.R * 0.299 + c.G * 0.587 + c.B * 0.114);

                    grayValues[grayCount++] = Iavg;
                    if (Iavg > 0 && Iavg < 150)
                    {
                        Iavg += 100;
                    }
                    else if (Iavg > 150)
                    {
                        Iavg -= 150;
                    }
                    img.SetPixel(i, j, Color.FromArgb(Iavg, Iavg, Iavg));
                }
            }


            // The second pass averages the three bytes of each 24-bit pixel into one of 256 bins.
            // Each row can end in padding, and remain skips it; for example a width of 5 uses 15
            // bytes of a 16-byte stride, so remain is 1.
            BitmapData data = img.LockBits(new System.Drawing.Rectangle(0, 0, img.Width, img.Height),ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            int[] histogram = new int[256];
            byte* ptr = (byte*)data.Scan0;
            int remain = data.Stride - data.Width * 3;

            for (int i = 0; i < histogram.Length; i++)
                histogram[i] = 0;

            for (int y = 0; y < data.Height; y++)
            {
                for (int x = 0; x < data.Width; x++)
                {
                    int mean = ptr[0] + ptr[1] + ptr[2];
                    mean /= 3;
                    histogram[mean]++;
                    ptr += 3;
                }
                ptr += remain;
            }
            img.UnlockBits(data);
            return histogram;
        }

        /// <summary>
        /// 计算两个数的相似度
        /// </summary>
        /// <param name="firstNum"></param>
        /// <param name="secondNum"></param>
        /// <returns></returns>
        private float GetAbs(int firstNum, int secondNum)
        {
            // The difference is divided by the larger input, and a larger value of 0 is replaced
            // by 1 so two zeros give 0 instead of dividing by zero. For example 30 and 40 give
            // 10/40 = 0.25.
            float abs = Math.Abs((float)firstNum - (float)secondNum);
            float result = Math.Max(firstNum, secondNum);
            if (result == 0)
                result = 1;
            return abs / result;
        }

        /// <summary>
        /// 计算两张图片相似度
        /// </summary>
        /// <param name="firstNum"></param>
        /// <param name="secondNum"></param>
        /// <returns></returns>
        public float GetResult(int[] firstNum, int[] secondNum)
        {
            // Histograms of different lengths score 0. Otherwise the result is the average of 1 −
            // GetAbs over the bins: [10,0] against [5,0] gives (0.5 + 1) / 2 = 0.75, and identical
            // histograms give 1.
            if (firstNum.Length != secondNum.Length)
            {
                return 0;
            }
            else
            {
                float result = 0;
                int j = firstNum.Length;
                for (int i = 0; i < j; i++)
                {
                    result += 1 - GetAbs(firstNum[i], secondNum[i]);
                }
                return result / j;
            }
        }

        /// <summary>
        /// Reports two images as the same only when their base64 PNG encodings are equal. Both
        /// encodings are written into one MemoryStream, and its position is set back to 0 before
        /// the second write.
        /// </summary>
        public static bool ImageCompareString(Image firstImage, Image secondImage)
        {
            Application.DoEvents();
            MemoryStream firstStream = new MemoryStream();
            firstImage.Save(firstStream, ImageFormat.Png);
            string firstBitmap = Convert.ToBase64String(firstStream.ToArray());
            firstStream.Position = 0;
            secondImage.Save(firstStream, ImageFormat.Png);
            string secondBitmap = Convert.ToBase64String(firstStream.ToArray());
            if (firstBitmap.Equals(secondBitmap))
            {
                return true;    // 图片相同
            }
            else
            {
                return false;   // 图片不同
            }
        }

        /// <summary>
        /// Plain ordinal string equality; the DoEvents call keeps the window responsive while
        /// callers loop over many images.
        /// </summary>
        public static bool ImageCompareString(string firstBitmap, string secondBitmap)
        {
            Application.DoEvents();
            if (firstBitmap.Equals(secondBitmap))
            {
                return true;    // 图片相同
            }
            else
            {
                return false;   // 图片不同
            }
        }



        /// <summary>
        /// Copies a response body into FileName in 1024-byte chunks until Read returns 0, deleting
        /// any old file first. A read error deletes the partial file and returns false, and an
        /// error opening either stream also returns false.
        /// </summary>
        private static bool SaveBinaryFile(WebResponse response, string FileName)
        {
            bool Value = true;
            byte[] buffer = new byte[1024];
            try
            {
                if (File.Exists(FileName))
                    File.Delete(FileName);
                Stream outStream = File.Create(FileName);
                Stream inStream = response.GetResponseStream();

                try
                {
                    int l;
                    do
                    {
                        l = inStream.Read(buffer, 0, buffer.Length);
                        if (l > 0)
                            outStream.Write(buffer, 0, l);
                    }
                    while (l > 0);
                }
                catch { Value = false; }
                outStream.Close();
                inStream.Close();
                if (!Value)
                    File.Delete(FileName);
            }
            catch
            {
                Value = false;
            }
            return Value;
        }

        /// <summary>
        /// Runs on the background thread DCShow starts. It has the text in content turned into an
        /// MP3, plays it and blocks until playback ends or content is emptied; the finally clears
        /// content whatever happens.
        /// </summary>
        public void speak()
        {
            try
            {
                try
                {
                    Random rnd = new Random();
                    // The random digits are placed inside the format string, and digits are not
                    // DateTime format specifiers, so they appear after the timestamp as they are
                    // and make same-second file names differ.
                    string name = Application.StartupPath + "\\TMP\\" + DateTime.Now.ToString("yyyyMMddHHmmss" + rnd.Next(0, 9999).ToString()) + ".mp3";
                    // Only the return value "ok" leads to playback; any other result prints the
                    // text and drops it.
                    if (MyVar.getBaiduVoice(content, voice.Speed, voice.VoiceType, name) == "ok")
                    {
                        // The MP3 is decoded to PCM and passed through a block-align stream before
                        // WaveOut plays it; the using blocks release the device and the file in
                        // reverse order.
                        using (Mp3FileReader reader = new Mp3FileReader(name))
                        {
                            using (WaveStream pcmStream = WaveFormatConversionStream.CreatePcmStream(reader))
                            {
                                using (BlockAlignReductionStream baStream = new BlockAlignReductionStream(pcmStream))
                                {
                                    using (WaveOut waveOut = new WaveOut(NAudio.Wave.WaveCallbackInfo.FunctionCallback()))
                                    {
                                        waveOut.Init(baStream);
                                        waveOut.Play();
                                        while (waveOut.PlaybackState == NAudio.Wave.PlaybackState.Playing)
                                        {
                                            if (content == "")
                                            {
                                                break;
                                            }
                                            Application.DoEvents();
                                        }
                                    }
                                }
                            }
                        }

                    }
                    else
                    {
                        Console.WriteLine(content);
                        content = "";
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("朗读：" + ex.Message);
                }

            }
            finally
            {
                content = "";
            }
        }

        /// <summary>
        /// Clears isStart and then holds the UI thread for 300 ms before the form closes.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            isStart = false;
            Thread.Sleep(300);
        }

        private void frmMain_Shown(object sender, EventArgs e)
        {
            // A form that Load closed for an update is not shown (Mono raises Shown all the same).
            if (IsDisposed)
            {
                return;
            }
            // An empty or unreadable Set.data makes deserialization throw, which leaves logincode
            // empty so the code check below fails and the dialog opens.
            FileStream fs = new FileStream("Set.data", FileMode.OpenOrCreate);
            string logincode = "";
            BinaryFormatter bf = new BinaryFormatter();
            try
            {
                LoginCode = bf.Deserialize(fs) as ArrayList;
                foreach (string L in LoginCode)
                {
                    logincode = L;
                    break;
                }
            }
            catch { }
            fs.Close();
            //校验登录码
            if (logincode != MyVar.SendRequest(MyVar.URL + "/jxcwgl/index.php/Home/Client/LoginCode", Encoding.UTF8))
            {
                frmLoginCode frmLoginCode = new frmLoginCode();
                DialogResult dr = frmLoginCode.ShowDialog();
                if (dr == DialogResult.OK)
                {

                }
                else
                {
                    Close();
                    return;
                }
            }
            // Loading the gift table and the icon cache before iniSet lets iniSet's saved values
            // overwrite the designer's defaults in the text boxes last.
            FreshGiftList();
            iniLstGiftImage();
            iniSet();
        }

        /// <summary>
        /// Reads four keys from the [设置] section of Config.txt. GetPrivateProfileString returns the
        /// number of characters copied, so 0 (key missing or empty) selects the built-in default;
        /// values longer than the 1024-character buffer are cut short.
        /// </summary>
        public void iniSet()
        {
            StringBuilder temp = new StringBuilder(1024);
            string file = Application.StartupPath + "\\设置\\Config.txt";
            int i = MyVar.GetPrivateProfileString("设置", "加时模板", "", temp, 1024, file);
            txtAddTime.Text = i > 0 ? temp.ToString() : "感谢 [昵称] 为主播添加了[时间]秒";
            i = MyVar.GetPrivateProfileString("设置", "减时模板", "", temp, 1024, file);
            txtDelTime.Text = i > 0 ? temp.ToString() : "感谢 [昵称] 为主播减少了[时间]秒";
            i = MyVar.GetPrivateProfileString("设置", "默认秒数", "", temp, 1024, file);
            txtSec.Text = i > 0 ? temp.ToString() : "60";
            i = MyVar.GetPrivateProfileString("设置", "初始时间", "", temp, 1024, file);
            txtTimer.Text = i > 0 ? temp.ToString() : "00:30:00";
        }
        /// <summary>
        /// Rebuilds the grid from 礼物时间表.txt, one "name=seconds" line per row, after clearing the
        /// old rows. Every line needs an '=': the text before the first '=' goes to column 0 and
        /// the text up to the next '=' goes to column 1.
        /// </summary>
        public void FreshGiftList()
        {
            string[] LstTime = File.ReadAllLines(Application.StartupPath + "\\设置\\礼物时间表.txt", Encoding.UTF8);
            dgGiftTime.Rows.Clear();
            for (int i = 0; i < LstTime.Length; i++)
            {
                int o = dgGiftTime.Rows.Add();
                dgGiftTime.Rows[o].Cells[0].Value = LstTime[i].Split('=')[0];
                dgGiftTime.Rows[o].Cells[1].Value = LstTime[i].Split('=')[1];
            }
        }

        /// <summary>
        /// Fills lstGiftImg from the file names in the gift folder. A name such as
        /// "1-玫瑰-abc123.png" gives Name 玫瑰 and String64 abc123, so every file has to be a loadable
        /// image with at least three '-' fields.
        /// </summary>
        public void iniLstGiftImage()
        {
            DirectoryInfo theFolder = new DirectoryInfo(Application.StartupPath + "\\gift");
            FileInfo[] files = theFolder.GetFiles();
            for (int i = 0; i < files.Length; i++)
            {
                Application.DoEvents();

                //String64
                MemoryStream ms = new MemoryStream();
                Image image = Image.FromFile(files[i].FullName);
                image.Save(ms, ImageFormat.Png);
                image.Dispose();
                string raw = Convert.ToBase64String(ms.ToArray());
                GiftInfo n = new GiftInfo();
                //文件名格式：价格-礼物名-String64
                string name = files[i].Name.Replace(".png", "");
                n.Name = name.Split('-')[1];
                n.String64 = name.Split('-')[2];
                lstGiftImg.Add(n);
                ms.Dispose();
            }
        }


        #region 检查更新
        /// <summary>
        /// Starts Update.exe and closes the form when the server version is newer than
        /// Application.ProductVersion. Any failure here, such as a network, JSON or version-parse
        /// error, is swallowed and startup goes on.
        /// </summary>
        public void ShengJi()
        {
            try
            {
                getVer();
                Version versionLocal = new Version(Application.ProductVersion);    //获取当前程序对象版本号
                Version versionServer = new Version(_ver.ver);    //获取服务器版本号
                if (versionLocal < versionServer)
                {
                    Process.Start(Application.StartupPath + "\\Update.exe");
                    Close();
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Takes the server's JSON list of version entries and keeps the one whose name matches a
        /// file in the startup folder. The break only leaves the inner loop, so when several files
        /// match, the last matching file in LstFile decides.
        /// </summary>
        public void getVer()
        {
            string ss = MyVar.SendRequest(MyVar.URL + "/jxcwgl/index.php/Home/Client/Ver", Encoding.UTF8);
            List<TVer> LstVer = JsonConvert.DeserializeObject<List<TVer>>(ss);
            List<FileInfo> LstFile = MyVar.GetInfo(Application.StartupPath);
            for (int i = 0; i < LstFile.Count; i++)
            {
                for (int j = 0; j < LstVer.Count; j++)
                {
                    if (LstFile[i].Name == LstVer[j].name)
                    {
                        _ver = LstVer[j];
                        break;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Hands the text file to the shell, which opens it in the program associated with it.
        /// </summary>
        private void btnWelcomeSet_Click(object sender, EventArgs e)
        {
            Process.Start(Application.StartupPath + "\\设置\\屏蔽昵称.txt");
        }

        private void btnKeyWord_Click(object sender, EventArgs e)
        {
            Process.Start(Application.StartupPath + "\\设置\\屏蔽关键字.txt");
        }



        /// <summary>
        /// A nickname is blocked only when it equals a whole line of the file exactly; the loop
        /// checks every line even after a match.
        /// </summary>
        public bool IsPingBiNickName(string nickaName)
        {
            bool b = false;
            string[] Line = File.ReadAllLines(Application.StartupPath + "\\设置\\屏蔽昵称.txt", Encoding.Default);
            for (int j = 0; j < Line.Length; j++)
            {
                if (nickaName == Line[j])
                {
                    b = true;
                }
            }
            return b;
        }

        /// <summary>
        /// Matches keywords as substrings of the message. Blank lines are skipped because every
        /// string contains the empty string, so one blank line would otherwise block every message.
        /// </summary>
        public bool IsPingBiKeyWord(string message)
        {
            bool b = false;
            string[] Line = File.ReadAllLines(Application.StartupPath + "\\设置\\屏蔽关键字.txt", Encoding.Default);
            for (int j = 0; j < Line.Length; j++)
            {
                if (Line[j] != "" && message.Contains(Line[j]))
                {
                    b = true;
                }
            }
            return b;
        }

        /// <summary>
        /// Compares the histogram of a fixed reference image in the gift folder with every gift
        /// file and prints the ones scoring above 0.7. Loading both images inside the loop gives
        /// GetHistogram a fresh bitmap each time, which matters because it rewrites the pixels it
        /// reads.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            string tmpPath = Application.StartupPath + "\\gift\\保时捷.png";
            string tmp = "";
            DirectoryInfo theFolder = new DirectoryInfo(Application.StartupPath + "\\gift");
            FileInfo[] files = theFolder.GetFiles();
            for (int i = 0; i < files.Length; i++)
            {
                int[] firstHistogram = GetHistogram((Bitmap)Image.FromFile(tmpPath));
                int[] secondHistogram = GetHistogram((Bitmap)Image.FromFile(files[i].FullName));
                double sm = GetResult(firstHistogram, secondHistogram);
                if (sm > 0.7)
                {
                    Console.WriteLine(files[i].Name + "\r\n相似度：" + sm);
                    Console.WriteLine("--------------------------------------------");
                }
            }
        }
        /// <summary>
        /// Thresholds a bitmap in place and returns the same instance. The three bytes of each
        /// pixel are averaged; averages up to 225 become 10 and brighter ones stay, so
        /// (240,240,240) keeps 240 while (200,210,220) becomes 10. A null input or any exception
        /// gives null.
        /// </summary>
        private unsafe Bitmap ToGray(Bitmap bmp, int mode)
        {
            if (bmp == null)
            {
                return null;
            }
            int w = bmp.Width, h = bmp.Height;
            try
            {
                byte gray = 0;
                BitmapData srcData = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

                byte* src = (byte*)srcData.Scan0.ToPointer();
                for (int j = 0; j < h; j++)
                {
                    for (int x = 0; x < w; x++)
                    {
                        gray = (byte)((src[0] + src[1] + src[2]) / 3f);
                        if (gray <= 225)
                        {
                            gray = 10;
                        }
                        src[0] = gray;
                        src[1] = gray;
                        src[2] = gray;
                        src += 3;
                    }
                    src += srcData.Stride - w * 3;
                }
                bmp.UnlockBits(srcData);
                return bmp;
            }
            catch
            {
                return null;
            }
        }

        private void timerClear_Tick(object sender, EventArgs e)
        {
            ClearMemory();
        }
        /// <summary>
        /// Forces a full collection and finalization in this process, then trims the working set of
        /// every process named CefSharp.BrowserSubprocess; processes that cannot be opened throw,
        /// and the catch skips them.
        /// </summary>
        public static void ClearMemory()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Process[] ps = Process.GetProcesses();
            foreach (Process p in ps)
            {
                try
                {
                    if (p.ProcessName == "CefSharp.BrowserSubprocess")
                    {
                        EmptyWorkingSet(p.Handle);
                    }
                }
                catch { }
            }
        }



        /// <summary>
        /// Focuses the browser and runs script that enables the first chat send button and puts the
        /// text into the first textarea.
        /// </summary>
        public void DanMu(string danMu)
        {
            webView.Focus();

            try
            {
                // Backslashes are escaped before single quotes so the text stays inside the
                // single-quoted JavaScript string; reversing the order would double the backslash
                // added for each quote. For example "it's" becomes "it\'s", and null becomes "".
                string script = @"
             (function() {

var btns = document.getElementsByClassName('webcast-chatroom___send-btn');
btns[0].setAttribute('style','cursor: default;');
btns[0].removeAttribute('disabled');

            var items = document.getElementsByTagName('textarea');
items[0].focus();
            items[0].value='" + (danMu ?? "").Replace("\\", "\\\\").Replace("'", "\\'") + @"';
            //evtObj = document.createEvent('UIEvents');
            //evtObj.initUIEvent('keydown', true, true, window, 1);
            //evtObj.keyCodeVal = 13;
            //items[0].dispatchEvent(evtObj);  
//btns[0].click();
    })(); 
";

                if (webView != null)
                {
                    //在Chromium框架的上下文中执行Javascript。
                    webView.ExecuteScriptAsync(script);
                }
                Application.DoEvents();
                Thread.Sleep(50);
                Application.DoEvents();
            }
            catch (Exception)
            {
            }
        }

        private void btnAutoSpeakSet_Click(object sender, EventArgs e)
        {
            Process.Start(Application.StartupPath + "\\设置\\随机话术.txt");
        }

        private void btnPublicSpeakSet_Click(object sender, EventArgs e)
        {
            Process.Start(Application.StartupPath + "\\设置\\公告.txt");
        }

        private void btnGiftSet_Click(object sender, EventArgs e)
        {
            Process.Start(Application.StartupPath + "\\设置\\感谢话术.txt");
        }

        private void btnWelcomeSet_Click_1(object sender, EventArgs e)
        {
            Process.Start(Application.StartupPath + "\\设置\\欢迎话术.txt");
        }

        private void chkWelcome_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void chkGift_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the message log manager as a modal dialog.
        /// </summary>
        private void btnLogManager_Click(object sender, EventArgs e)
        {
            弹幕管理.frmMessageManager frmMessageManager = new 弹幕管理.frmMessageManager();
            frmMessageManager.ShowDialog();
        }

        private void button1_Click_1(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Sets content before starting the speak thread, so that thread reads the new text. The
        /// text is then drawn in red at (50,50) on the whole-screen device context from
        /// GetDC(IntPtr.Zero); it is not kept, and the next repaint of whatever lies underneath
        /// erases it.
        /// </summary>
        public void DCShow(string mes)
        {
            content = mes;
            Thread thread = new Thread(new ThreadStart(speak));
            thread.IsBackground = true;
            thread.Start();
            IntPtr hdc = GetDC(IntPtr.Zero);
            using (Graphics g = Graphics.FromHdc(hdc))
            {
                Font f = new Font("宋体", 20);
                g.DrawString(mes, f, Brushes.Red, new PointF(50, 50));

            }
            ReleaseDC(IntPtr.Zero, hdc);
        }

        /// <summary>
        /// Applies the chosen color to the LED digits, the two buttons and the text boxes; the
        /// color is not saved.
        /// </summary>
        private void btnColor_BtnClick(object sender, EventArgs e)
        {
            DialogResult dr = colorDialog1.ShowDialog();
            if (dr == DialogResult.OK)
            {
                timerNum.ForeColor = colorDialog1.Color;
                btnStart.FillColor = colorDialog1.Color;
                btnStart.RectColor = colorDialog1.Color;
                btnStart.BackColor = colorDialog1.Color;
                btnColor.BackColor = colorDialog1.Color;
                btnColor.FillColor = colorDialog1.Color;
                btnColor.RectColor = colorDialog1.Color;
                txtTimer.ForeColor = colorDialog1.Color;
                labDay.ForeColor = colorDialog1.Color;
                labTian.ForeColor = colorDialog1.Color;
                txtSec.ForeColor = colorDialog1.Color;
                txtGift.ForeColor = colorDialog1.Color;
            };
        }

        /// <summary>
        /// Starts the countdown. The window shrinks to 550×175, which hides the browser to the
        /// right of the 537-wide left panel and most of that panel below the digits.
        /// </summary>
        private void btnStart_BtnClick(object sender, EventArgs e)
        {
            this.Width = 550;
            this.Height = 175;
            timerNum.Value = txtTimer.Text;
            // DateTime.Parse reads the initial time as a time of day, so "03:00:00" gives 3×3600 =
            // 10800 seconds. Text that cannot be parsed throws here, before either timer is
            // enabled.
            MyVar.TimeDown = (DateTime.Parse(timerNum.Value).Hour * 60 * 60) + (DateTime.Parse(timerNum.Value).Minute * 60) + (DateTime.Parse(timerNum.Value).Second);
            timer1.Enabled = true;
            //语音、弹幕解析
            timerMessage.Enabled = true;
            CoolSW = DateTime.Now;
            txtGift.Text = "收到指定礼物增减时间";
            // timeGift takes the default seconds from txtSec; it must be an integer or the handler
            // stops here.
            timeGift = int.Parse(txtSec.Text);


            // A new timer form is opened on each click without closing earlier ones.
            倒计时管理.frmSetTime frmSetTime = new 倒计时管理.frmSetTime();
            frmSetTime.Show();

            // Saves the four values that iniSet reads back on the next start.
            string file = Application.StartupPath + "\\设置\\Config.txt";
            MyVar.WritePrivateProfileString("设置", "加时模板", txtAddTime.Text, file);
            MyVar.WritePrivateProfileString("设置", "减时模板", txtDelTime.Text, file);
            MyVar.WritePrivateProfileString("设置", "初始时间", txtTimer.Text, file);
            MyVar.WritePrivateProfileString("设置", "默认秒数", txtSec.Text, file);
        }



        /// <summary>
        /// Seconds added by ucBtnExt1_BtnClick; replaced by txtSec's value each time Start is
        /// pressed.
        /// </summary>
        public int timeGift = 60;
        /// <summary>
        /// Runs every second: counts TimeDown down and splits it for the display. For example 90062
        /// becomes 90061, which is 1 day and 3661 seconds, so 1 hour, 1 minute and 1 second, shown
        /// as "01" days and "01:01:01".
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (MyVar.TimeDown > 0)
            {
                MyVar.TimeDown--;
                int Day = MyVar.TimeDown / (60 * 60 * 24);
                int Val = MyVar.TimeDown % (60 * 60 * 24);
                int Hour = Val / (60 * 60);
                Val = Val % (60 * 60);
                int Minutes = Val / 60;
                Val = Val % 60;
                // The day digits and label are shown only for a day or more, and the time digits
                // move right to 197 to make room; otherwise they sit at 114.
                if (Day > 0)
                {
                    labDay.Value = Day.ToString().PadLeft(2, '0');
                    labDay.Visible = true;
                    labTian.Visible = true;
                    timerNum.Left = 197;
                }
                else
                {
                    labDay.Visible = false;
                    labTian.Visible = false;
                    timerNum.Left = 114;
                }
                try
                {
                    // The hour left after days are removed is always below 24, so the parse gives
                    // a zero-padded HH:mm:ss, such as "1:1:1" becoming "01:01:01"; if the parse
                    // fails, the countdown timer stops.
                    timerNum.Value = DateTime.Parse((Hour.ToString() + ":" + Minutes.ToString() + ":" + Val.ToString())).ToString("HH:mm:ss");
                }
                catch
                {
                    timer1.Enabled = false;
                }
                // The zero sound plays on the tick that brings the count down to zero.
                if (MyVar.TimeDown == 0)
                {
                    Mp3Helper.PlayMp3(Application.StartupPath + "\\设置\\回零.mp3");
                }
            }
            else
            {
                // A gift subtraction can push TimeDown below zero; that plays the zero sound once
                // and clamps it to 0, and later ticks at 0 only reset the display.
                if (MyVar.TimeDown < 0)
                {
                    Mp3Helper.PlayMp3(Application.StartupPath + "\\设置\\回零.mp3");
                }
                MyVar.TimeDown = 0;
                timerNum.Value = "00:00:00";
                labDay.Visible = false;
                labTian.Visible = false;
                timerNum.Left = 114;
            }

            //礼物提示10秒后隐藏
            DateTime a = DateTime.Now;
            // Once ten seconds have passed since CoolSW, the banner is hidden and CoolSW restarts;
            // GiftMessage sets CoolSW again and shows the banner whenever a gift arrives.
            if (a.Subtract(CoolSW).TotalSeconds >= 10)
            {
                txtGift.Visible = false;
                CoolSW = DateTime.Now;
            }
        }

        /// <summary>
        /// Adds timeGift seconds to the countdown by hand.
        /// </summary>
        private void ucBtnExt1_BtnClick(object sender, EventArgs e)
        {
            MyVar.TimeDown += timeGift;
        }

        private void txtSec_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// After any cell edit, rewrites the whole 礼物时间表.txt from the grid as "name=seconds" lines.
        /// StreamWriter's default UTF-8 matches the UTF8 that FreshGiftList reads with, and each
        /// seconds cell must hold an integer for GetTimeByGiftName to parse.
        /// </summary>
        private void dgGiftTime_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            using (StreamWriter sw = new StreamWriter(Application.StartupPath + "\\设置\\礼物时间表.txt", false))
            {
                for (int i = 0; i < dgGiftTime.Rows.Count; i++)
                {
                    sw.WriteLine(dgGiftTime.Rows[i].Cells[0].Value.ToString() + "=" + dgGiftTime.Rows[i].Cells[1].Value.ToString());
                }
            }
        }

        /// <summary>
        /// Changes made to the file in the editor reach the grid only after the refresh button
        /// reloads it.
        /// </summary>
        private void btnSetGiftTime_BtnClick(object sender, EventArgs e)
        {
            Process.Start(Application.StartupPath + "\\设置\\礼物时间表.txt");
        }

        /// <summary>
        /// Reloads the grid from disk, replacing its rows.
        /// </summary>
        private void btnFreshGiftList_BtnClick(object sender, EventArgs e)
        {
            FreshGiftList();
        }
    }
}
