/*
 * Reads the on-screen chat of a live-stream page aloud and keeps the settings, gift images and
 * startup checks that this needs. On load it runs the update check, restores settings from
 * Voice.data and creates an embedded Chromium browser; the start button saves the settings and
 * toggles a one-second timer. Each tick pulls the page HTML, finds chat items by their data-id
 * markers and sends each new item to the welcome, gift or chat handler. These handlers share one
 * speaking slot, the content field, with a background speak thread. The slot is taken by setting
 * content and freed by the thread when it sets content back to "". Gift pictures are downloaded
 * and matched against a local gift folder by exact PNG encoding, and new ones are added to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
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
using 抖音弹幕姬.Comm;
using 抖音倒计时.Comm;
using NAudio.Wave;
using Newtonsoft.Json;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace 抖音弹幕姬
{
	public partial class frmMain : Form
	{
        /// <summary>
        /// Version record picked by getVer from the server list; ShengJi compares its ver against
        /// the running product version.
        /// </summary>
        public TVer _ver = new TVer();
        /// <summary>
        /// Settings lines in the order btnDone_Click writes them: voice type, volume, speed, room
        /// number, the welcome, gift, chat, @ and badge flags as "1"/"0", then the welcome level.
        /// </summary>
        public ArrayList VoiceSet = new ArrayList();
        /// <summary>
        /// Speech parameters filled by setVoice and passed by speak to the synthesis call.
        /// </summary>
        public TVoice voice = new TVoice();
        /// <summary>
        /// Deserialized from Set.data in frmMain_Shown; only its first entry is used as the stored
        /// login code.
        /// </summary>
        public ArrayList LoginCode = new ArrayList();

        /// <summary>
        /// Shared speaking slot: "" means idle. A handler waits until it is "", then sets the text
        /// and starts speak, whose finally block resets it. timerMessage_Tick does nothing while it
        /// is non-empty.
        /// </summary>
        public string content = "";
        /// <summary>
        /// Set and cleared by btnDone_Click and cleared on closing; speak polls it to cut playback
        /// short.
        /// </summary>
        public bool isStart = false;

        #region 声音播报
        /// <summary>
        /// Every processed chat data-id, each followed by CRLF; timerMessage_Tick skips any id this
        /// string already contains.
        /// </summary>
        public string DataIdHistory = "";

        /// <summary>
        /// Windows psapi call that trims a process's working set; ClearMemory applies it to the
        /// browser subprocesses.
        /// </summary>
        [DllImport("psapi.dll", EntryPoint = "EmptyWorkingSet")]
        private static extern int EmptyWorkingSet(IntPtr hwProc);

        /// <summary>
        /// Gift image URLs already passed to SavePhotoFromUrl28, CRLF-separated, so each picture is
        /// catalogued once per run.
        /// </summary>
        public string GetImgUrlTmp = "";
        /// <summary>
        /// Message drops any chat text that is a substring of this string.
        /// </summary>
        public string LastContent = "";
        #endregion

        #region 浏览器初始化
        public frmMain()
		{
			InitializeComponent();
		}

        /// <summary>
        /// ShengJi runs first and may close the form for an update before any settings or browser
        /// are set up.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            
            ShengJi();
            // OpenOrCreate lets a first run start with an empty file; the indexing below then
            // throws and the controls keep their designer defaults.
            FileStream aFile1 = new FileStream("Voice.data", FileMode.OpenOrCreate);
            StreamReader aReader1 = new StreamReader(aFile1, Encoding.UTF8);
            try
            {
                // One setting per line, with CR stripped so files written with CRLF split cleanly.
                // A parse failure or a value outside a trackbar's range throws here or below. The
                // empty catch then stops at that line, so the settings before it stay applied and
                // the rest keep their defaults.
                VoiceSet = new ArrayList(aReader1.ReadToEnd().Replace("\r", "").Split('\n'));
                this.cmbVoiceType.SelectedItem = VoiceSet[0].ToString();
                this.numVolume.Value = int.Parse(VoiceSet[1].ToString());
                this.numSpeed.Value = int.Parse(VoiceSet[2].ToString());
                this.txtRoomNum.Text = VoiceSet[3].ToString();

                if (VoiceSet[4].ToString() == "1")
                {
                    this.chkWelcome.Checked = true;
                }
                else
                {
                    this.chkWelcome.Checked = false;
                }

                if (VoiceSet[5].ToString() == "1")
                {
                    this.chkGift.Checked = true;
                }
                else
                {
                    this.chkGift.Checked = false;
                }

                if (VoiceSet[6].ToString() == "1")
                {
                    this.chkMess.Checked = true;
                }
                else
                {
                    this.chkMess.Checked = false;
                }

                if (VoiceSet[7].ToString() == "1")
                {
                    this.chkAiTa.Checked = true;
                }
                else
                {
                    this.chkAiTa.Checked = false;
                }

                if (VoiceSet[8].ToString() == "1")
                {
                    this.chkLevel.Checked = true;
                }
                else
                {
                    this.chkLevel.Checked = false;
                }
                this.txtLevel.Text = VoiceSet[9].ToString();
            }
            catch
            {

            }
            aFile1.Close();
            // Creates the browser only after the settings are restored; the timer that reads the
            // browser is not started until btnDone_Click.
            iniWeb();
        }

        /// <summary>
        /// Cef.Initialize may only run once per process, so this must not be called a second time.
        /// The flags enable media streams, turn off the GPU and bypass any proxy, and session
        /// cookies are kept between runs.
        /// </summary>
        public void iniWeb()
        {
            var settings = new CefSettings();
            settings.CefCommandLineArgs.Add("enable-media-stream", "1");
            settings.CefCommandLineArgs.Add("disable-gpu", "1");
            settings.CefCommandLineArgs.Add("no-proxy-server", "1");
            settings.Locale = "zh-CN";
            settings.AcceptLanguageList = "zh-CN,zh;q=0.8";
            settings.PersistSessionCookies = true;

            Cef.Initialize(settings);

            webView = new ChromiumWebBrowser("https://live.douyin.com");
            webView.Dock = DockStyle.Fill;
            // Pop-up and new-window requests go to OpenPageSelf.
            webView.LifeSpanHandler = new OpenPageSelf();
            panelWeb.Controls.Add(webView);
        }
        #endregion

        #region 执行JS取得直播信息并播报


        /// <summary>
        /// richTextBox1 is hidden in the designer, so this log is not visible. Each call reassigns
        /// the whole Text, so the cost grows with the log's length.
        /// </summary>
        public void AppendText(string text)
        {
            this.richTextBox1.Text += text + "\r\n";
            this.richTextBox1.Focus();
            this.richTextBox1.ScrollToCaret();
        }

        /// <summary>
        /// Fires every 1000 ms while started. The content check skips the tick while speech is
        /// pending or playing. It also makes a tick that runs nested inside a handler's DoEvents
        /// wait return at once.
        /// </summary>
        private void timerMessage_Tick(object sender, EventArgs e)
        {
            if (content == "")
            {
                try
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    sb.AppendLine("function tempFunction() {");
                    sb.AppendLine(" return document.getElementsByTagName('html')[0].innerHTML; ");
                    sb.AppendLine("}");
                    sb.AppendLine("tempFunction();");
                    Application.DoEvents();
                    // Runs the script in the first named frame. IsFaulted is read straight after
                    // the call, before the script can finish, and t.Result then blocks the UI
                    // thread until the page answers; a failure there is caught by the outer catch.
                    Task<JavascriptResponse> t = webView.GetBrowser().GetFrame(webView.GetBrowser().GetFrameNames()[0]).EvaluateScriptAsync(sb.ToString(), "about:blank", 1, null);
                    if (!t.IsFaulted)
                    {
                        JavascriptResponse response = t.Result;

                        if (response.Success == true)
                        {
                            if (response.Result != null)
                            {
                                string con = response.Result.ToString();
                                // The HTML is URL-decoded before parsing, so the marker strings
                                // below are matched in decoded text.
                                con = HttpUtility.UrlDecode(con, Encoding.UTF8);
                                string tmp = con;
                                try
                                {
                                    // Existing "~" are removed so "~" can serve as a split marker.
                                    // The segment between the first "xgplayer-danmu danmu" and the
                                    // next "/xg-danmu" is kept. For "a xgplayer-danmu danmu B
                                    // /xg-danmu c" this yields " B ". If either marker is missing,
                                    // the index throws and the empty catch skips gift cataloguing
                                    // for this tick.
                                    tmp = tmp.Replace("~", "").Replace("xgplayer-danmu danmu", "~").Split('~')[1].Replace("/xg-danmu", "~").Split('~')[0];
                                    if(tmp.Contains("送出了")== true || tmp.Contains("送出") == true || tmp.Contains("送了"))
                                    {
                                        if (chkGift.Checked)
                                        {
                                            // Splitting on "https:" puts each image URL at the
                                            // start of a chunk; chunk 0 is the text before the
                                            // first URL.
                                            string[] tiStr = tmp.Replace("~", "").Replace("https:", "~").Split('~');
                                            for (int i = 1; i < tiStr.Length; i++)
                                            {
                                                // The URL runs up to the next double quote, and "~"
                                                // is inserted before "tplv" in the request URL.
                                                string ImgUrl = ("https:" + tiStr[i].Split('"')[0]).Replace("tplv", "~tplv");

                      
                                                if (GetImgUrlTmp.Contains(ImgUrl) == true)
                                                {
                                                    continue;
                                                } else
                                                {
                                                    GetImgUrlTmp = GetImgUrlTmp + "\r\n" + ImgUrl;
                                                    // The gift name is taken as the text after the first
                                                    // "&nbsp;" up to the next "<", with the send markers
                                                    // removed; it becomes the file name used by
                                                    // SavePhotoFromUrl28.
                                                    string giftname = tiStr[i].Replace("~", "").Replace("&nbsp;", "~").Split('~')[1].Split('<')[0];
                                                    giftname = giftname.Replace("送出了", "").Replace("送出", "").Replace("送了", "");
                                                    SavePhotoFromUrl28(ImgUrl,giftname);
                                                }
                                            }
                                        }
                                    }
                                }
                                catch 
                                {
                                }
                                if (con.Contains("data-id=\"") == true)
                                {
                                    // After the split, chunk 0 is the HTML before the first chat
                                    // item, and chunk i starts with the i-th item's id followed by
                                    // its quote. The loop walks from the last chunk back to 1, so
                                    // the item at the end of the page is handled first.
                                    string[] tiStr = con.Replace("~", "").Replace("data-id=\"", "~").Split('~');
                                    if (tiStr.Length > 1)
                                    {
                                        for (int i = tiStr.Length - 1; i > 0; i--)
                                        {
                                            try
                                            {
                                                Application.DoEvents();
                                                string data_id = (tiStr[i]).Split('"')[0];
                                                string Level = "0";
                                                try
                                                {
                                                    // The level is the text after "user_grade_level_v5_"
                                                    // up to the next "."; an item without that marker
                                                    // keeps "0".
                                                    Level = (tiStr[i]).Replace("~", "").Replace("user_grade_level_v5_", "~").Split('~')[1].Split('.')[0];
                                                }
                                                catch
                                                {

                                                }
                                                if (DataIdHistory.Contains(data_id) == false)
                                                {
                                                    // Once a handler has filled content, the loop stops;
                                                    // the ids not yet recorded are picked up on a later
                                                    // tick. In practice at most about one item is
                                                    // announced per tick.
                                                    if (content == "")
                                                    {
                                                        DataIdHistory = DataIdHistory + data_id + "\r\n";
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                    Console.WriteLine(i.ToString() + "/" + tiStr.Length.ToString());
                                                    // Items containing "来了" take the welcome branch, and
                                                    // so does the chunk visited first (the last on the
                                                    // page), whatever its text. The welcome fires when
                                                    // the level is at least txtLevel: with 10, level 10
                                                    // gives 10 < 11 and is spoken, level 9 gives 10 < 10
                                                    // and is not. A non-numeric txtLevel throws, and the
                                                    // catch below skips the item.
                                                    if (tiStr[i].Contains("来了") == true || (i == (tiStr.Length - 1)))
                                                    {
                                                        if (chkWelcome.Checked == true)
                                                        {
                                                            if (int.Parse(txtLevel.Text) < (int.Parse(Level) + 1))
                                                            {
                                                                InMessage(data_id, Level, tiStr[i]);
                                                            }

                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (tiStr[i].Contains("送出了") == true || tiStr[i].Contains("送出") == true || tiStr[i].Contains("送了"))
                                                        {
                                                            if (chkGift.Checked == true)
                                                            {
                                                                GiftMessage(data_id, Level, tiStr[i]);
                                                            }

                                                        }
                                                        else
                                                        {

                                                            // Plain chat goes to Message with no check box test
                                                            // here; Message itself checks chkMess and chkAiTa.
                                                            Message(data_id, Level, tiStr[i]);
                                                        }
                                                    }
                                                }
                                                // Both sleeps run on the UI thread and pause the
                                                // window; a tick over n items blocks for about 30·n
                                                // + 100 ms.
                                                Thread.Sleep(30);
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    Thread.Sleep(100);
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Keeps only characters in U+4E00–U+9FA5, the common CJK ideographs, so "Ab小明1" becomes
        /// "小明" and a name with none of them becomes "".
        /// </summary>
        public static string KeepChinese(string str)
        {
            string tempstr = "";
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] < 0x4e00 || str[i] > 0x9fa5)
                {
                }
                else
                {
                    tempstr += str[i].ToString();
                }
            }
            return tempstr;
        }
        #endregion

        #region 弹幕处理程序
        //处理直播间房间信息
        public void InMessage(string data_id, string Level, string html)
        {
            // The nickname is the text after "user_grade_level_", then after the next class=",
            // between the first ">" and the following "<". An item without these markers throws,
            // and the tick's per-item catch skips it.
            string nickname = (html.Replace("~", "").Replace("user_grade_level_", "~").Split('~')[1].Replace("class=\"", "~").Split('~')[1].Split('>')[1]).Split('<')[0];
            nickname = KeepChinese(nickname);
            // The blacklist is compared with the already filtered name, so only entries made of
            // CJK ideographs can match here.
            if (IsPingBiNickName(nickname) == false)
            {
                if (nickname.Trim() != "")
                {

                    // Busy-waits with DoEvents until the speaking slot is free. The catch clears
                    // content, so a failure here frees the slot rather than leaving it held.
                    while (true)
                    {
                        try
                        {
                            if (content == "")
                            {
                                content = "欢迎" + nickname;
                                Thread t = new Thread(new System.Threading.ThreadStart(speak));
                                t.IsBackground = true;
                                t.Start();
                                break;
                            }
                            else
                            {
                                Application.DoEvents();
                            }
                        }
                        catch
                        {
                            content = "";
                            break;
                        }
                    }
                }
            }
        }


        //处理礼物信息
        public void GiftMessage(string data_id, string Level, string html)
        {
            // The sender is the text before the first full-width colon, after the last ">".
            // giftCount is the text after "&nbsp;×&nbsp;" up to "<". A missing count marker throws
            // to the tick's per-item catch, and the gift is then not announced.
            string[] nicknameArr = html.Replace("~", "").Replace("：", "~").Split('~')[0].Split('>');
            string uname = nicknameArr[nicknameArr.Length - 1];
            string giftCount = html.Replace("~", "").Replace("&nbsp;×&nbsp;", "~").Split('~')[1].Split('<')[0];

            string[] tiStr = html.Replace("~", "").Replace("https:", "~").Split('~');
            // The last "https:" in the item is taken as the gift picture. GiftName is filled only
            // if the download succeeds and tmp.png exactly matches a file in the gift folder.
            string ImgUrl = ("https:" + tiStr[tiStr.Length - 1].Split('"')[0]).Replace("tplv", "~tplv");
            string GiftName = SavePhotoFromUrl(ImgUrl) ? ComparePng() : "";


            // A name containing "未知" or an empty one falls through to the generic thanks that
            // names neither sender nor gift.
            if (GiftName != "" && GiftName.Contains("未知") == false)
            {
                AppendText(Level + " " + uname + " 送出了" + GiftName + " + " + giftCount);
                                while (true)
                {
                    try
                    {
                        if (content == "")
                        {
                            uname = KeepChinese(uname);
                            content = "谢谢" + uname + "送的" + GiftName;
                            Thread t = new Thread(new System.Threading.ThreadStart(speak));
                            t.IsBackground = true;
                            t.Start();
                            break;
                        }
                        else
                        {
                            Application.DoEvents();
                        }
                    }
                    catch
                    {
                        content = "";
                        break;
                    }
                }
            }
            else
            {
                while (true)
                {
                    try
                    {
                        if (content == "")
                        {
                            uname = KeepChinese(uname);
                            content = "谢谢送给主播的礼物";
                            Thread t = new Thread(new System.Threading.ThreadStart(speak));
                            t.IsBackground = true;
                            t.Start();
                            break;
                        }
                        else
                        {
                            Application.DoEvents();
                        }
                    }
                    catch
                    {
                        content = "";
                        break;
                    }
                }
            }
        }

        #region 保存头像
        /// <summary>
        /// Downloads Url with a 3 s timeout into tmp.png in the startup folder. A response whose
        /// content type starts with "text/" is not saved and yields false, as does any exception,
        /// so ComparePng is skipped.
        /// </summary>
        public bool SavePhotoFromUrl(string Url)
        {
            bool blResult = false;
            WebResponse webResp = null;
            Stream webStream = null;
            try
            {
                HttpWebRequest httpReq = (HttpWebRequest)WebRequest.Create(Url);
                httpReq.Timeout = 3000;

                webResp = httpReq.GetResponse();
                webStream = webResp.GetResponseStream();

                if (webResp.ContentType.ToLower().StartsWith("text/") == false)
                {
                    blResult = SaveBinaryFile(webResp, Application.StartupPath + @"\tmp.png");
                }
            }
            catch
            {
            }
            if (webStream != null)
                webStream.Close();
            return blResult;
        }

        /// <summary>
        /// Scales by the smaller of the width and height ratios so the aspect ratio is kept. For
        /// 200×100 into 28×28 the ratios are 0.14 and 0.28, so 0.14 is used and the result is
        /// 28×14. The caller owns and must dispose the returned bitmap.
        /// </summary>
        private static System.Drawing.Image resizeImage(Image imgToResize, Size size)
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
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;

            g.DrawImage(imgToResize, 0, 0, destWidth, destHeight);
            g.Dispose();

            return b;
        }




        /// <summary>
        /// Downloads into tmp28.png, then looks for a byte-identical file in the gift folder. If
        /// none matches, the picture is copied in under giftname. The return value only reports
        /// whether the download was saved. Any exception, for example a non-image file in the
        /// folder or an existing target name, ends the method silently.
        /// </summary>
        public bool SavePhotoFromUrl28(string Url, string giftname)
        {
            bool blResult = false;
            WebResponse webResp = null;
            Stream webStream = null;
            try
            {
                HttpWebRequest httpReq = (HttpWebRequest)WebRequest.Create(Url);
                httpReq.Timeout = 3000;

                webResp = httpReq.GetResponse();
                webStream = webResp.GetResponseStream();
                if (webResp.ContentType.ToLower().StartsWith("text/") == false)
                {
                    blResult = SaveBinaryFile(webResp, Application.StartupPath + @"\tmp28.png");
                }

                string imgname = "";
                System.IO.DirectoryInfo directory = new System.IO.DirectoryInfo(Application.StartupPath + @"\gift");
                //遍历所有文件
                System.IO.FileInfo[] files = directory.GetFiles();


                foreach (FileInfo f in files)
                {
                    //two image files
                    using (Image tmpImage = Image.FromFile(Path.Combine(Application.StartupPath, "tmp28.png")), giftImage = Image.FromFile(f.FullName))
                    {
                        if (ImageCompareString(tmpImage, giftImage))
                        {
                            imgname = f.Name.Replace(".png", "");
                            break;
                        }
                    }
                }

                // Counts existing files whose names contain giftname and appends one "_" per hit.
                // With 玫瑰.png and 玫瑰_.png present, a new 玫瑰 picture is saved as 玫瑰__.png.
                int sameNameCount = 0;
                foreach (FileInfo f in files)
                {
                    if (f.Name.Contains(giftname) == true)
                    {
                        sameNameCount = sameNameCount + 1;
                    }
                }
                for (int i = 0; i < sameNameCount; i++)
                {
                    giftname = giftname + "_";
                }


                if (imgname == "")
                {
                    string giftDir = Path.GetFullPath(Application.StartupPath + @"\gift");
                    string target = Path.GetFullPath(Path.Combine(giftDir, giftname + ".png"));
                    // The copy happens only when the resolved target lies directly in the gift
                    // folder, so a name holding separators or ".." that resolves elsewhere is not
                    // written.
                    if (string.Equals(Path.GetDirectoryName(target), giftDir, StringComparison.OrdinalIgnoreCase))
                    {
                        File.Copy(Application.StartupPath + @"\tmp28.png", target);
                    }
                }
            }
            catch
            {
            }
            if (webStream != null)
                webStream.Close();

            return blResult;
        }


        /// <summary>
        /// Returns the name, without ".png", of the first gift file whose PNG encoding equals
        /// tmp.png's, or "" if none does or the folder is empty. It must run after SavePhotoFromUrl
        /// has written tmp.png.
        /// </summary>
        public string ComparePng()
        {
            System.IO.DirectoryInfo directory = new System.IO.DirectoryInfo(Application.StartupPath + @"\gift");
            //遍历所有文件
            System.IO.FileInfo[] files = directory.GetFiles();

            string tmpPath = Path.Combine(Application.StartupPath, "tmp.png");
            string imgname = "";
            foreach(FileInfo f in files)
            {
                //two image files
                using (Image tmpImage = Image.FromFile(tmpPath), giftImage = Image.FromFile(f.FullName))
                {
                    if (ImageCompareString(tmpImage, giftImage))
                    {
                        imgname = f.Name.Replace(".png", "");
                        break;
                    }
                }
            }
            return imgname;
        }

        /// <summary>
        /// Same matching as ComparePng but on tmp28.png. On a miss it stores the picture under a
        /// "1未知礼物" name with a second-resolution timestamp; a second miss within the same second
        /// targets the same name, and File.Copy throws.
        /// </summary>
        public string ComparePng28(string giftname)
        {
            System.IO.DirectoryInfo directory = new System.IO.DirectoryInfo(Application.StartupPath + @"\gift");
            //遍历所有文件
            System.IO.FileInfo[] files = directory.GetFiles();

            string tmpPath = Application.StartupPath + @"\tmp28.png";
            string imgname = "";
            foreach (FileInfo f in files)
            {
                //two image files
                using (Image tmpImage = Image.FromFile(tmpPath), giftImage = Image.FromFile(f.FullName))
                {
                    if (ImageCompareString(tmpImage, giftImage))
                    {
                        imgname = f.Name.Replace(".png", "");
                        break;
                    }
                }
            }
            if (imgname == "")
            {
                File.Copy(tmpPath, Application.StartupPath + @"\gift\" + "1未知礼物"+ System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".png");
            }
            return imgname;
        }


        /// <summary>
        /// Converts the bitmap to gray in place, then returns a 256-bin histogram of the result.
        /// The bitmap passed in is modified, and the method needs a pixel format that supports
        /// SetPixel.
        /// </summary>
        public unsafe int[] GetHistogram(Bitmap img)
        {
            Color c;
            int temp;
            int[] grayValues = new int[1111024];
            int grayCount = 0;
            for (int i = 0; i < img.Width; i++)
            {
                for (int j = 0; j < img.Height; j++)
                {
                    c = img.GetPixel(i, j);
                    // Luma with the standard 0.299/0.587/0.114 weights. It is recorded in
                    // grayValues, then remapped: 1–149 gains 100 and values above 150 lose 150,
                    // while 0 and exactly 150 stay. So 120 becomes 220 and 200 becomes 50.
                    temp = (int)(c.R * 0.299 + c.G * 0.587 + c.B * 0.114);
                    grayValues[grayCount++] = temp;
                    if (temp > 0 && temp < 150)//把图片調亮
                        temp += 100;
                    else if (temp > 150)
                        temp -= 150;
                    img.SetPixel(i, j, Color.FromArgb(temp, temp, temp));
                }
            }
            BitmapData bitmapData = img.LockBits(new Rectangle(0, 0, img.Width, img.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite,
                                         System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            int[] histArray = new int[256];
            byte* ptr = (byte*)bitmapData.Scan0;
            // remain is the row padding to skip after each row. A 10-pixel-wide row uses 30 bytes;
            // with a stride of 32, remain is 2.
            int remain = bitmapData.Stride - bitmapData.Width * 3;
            for (int i = 0; i < histArray.Length; i++)
                histArray[i] = 0;
            for (int y = 0; y < bitmapData.Height; y++)
            {
                for (int x = 0; x < bitmapData.Width; x++)
                {
                    // The channels are equal after the SetPixel pass, so their average is the
                    // remapped gray value and indexes the bins directly.
                    int gray = (*ptr + ptr[1] + ptr[2]);
                    gray /= 3;
                    ++histArray[gray];
                    ptr = ptr + 3;
                }
                ptr += remain;
            }
            img.UnlockBits(bitmapData);
            return histArray;
        }



        /// <summary>
        /// Relative difference |a−b| / max(a,b), with a zero maximum replaced by 1. For 30 and 20
        /// this gives 10/30 ≈ 0.33; for 0 and 0 it gives 0.
        /// </summary>
        private float GetAbs(int firstNum, int secondNum)
        {
            float abs = Math.Abs((float)firstNum - (float)secondNum);
            float result = Math.Max(firstNum, secondNum);
            if (result == 0)
                result = 1;
            return abs / result;
        }

        /// <summary>
        /// Mean per-bin similarity, 1 − GetAbs, so identical histograms score 1. Bins [10,0] and
        /// [5,0] give (0.5 + 1) / 2 = 0.75. Arrays of different length score 0; two empty arrays
        /// give 0/0, which is NaN.
        /// </summary>
        public float GetResult(int[] firstNum, int[] secondNum)

        {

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
        /// Exact comparison: both images are PNG-encoded through one stream and the Base64 strings
        /// compared, so there is no tolerance for any difference in the encoded bytes. The second
        /// Save writes from position 0 without truncating the stream.
        /// </summary>
        public static bool ImageCompareString(Image firstImage, Image secondImage)
        {
            MemoryStream ms = new MemoryStream();

            //将两个 Image 转换为 Base64 string
            firstImage.Save(ms, ImageFormat.Png);
            string firstImgStr = Convert.ToBase64String(ms.ToArray());

            //这个ms已经被使用过，必须将它复位，以使用第二个Image的MemoryStream
            ms.Position = 0;

            //转化secondImage
            secondImage.Save(ms, ImageFormat.Png);
            string secondImgStr = Convert.ToBase64String(ms.ToArray());

            //比较
            if (firstImgStr.Equals(secondImgStr))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Replaces FileName with the response body, copied in 1 KB blocks. A read or write failure
        /// deletes the partial file and returns false. A failure in deleting, creating or opening
        /// returns false through the outer catch.
        /// </summary>
        private static bool SaveBinaryFile(WebResponse response, string FileName)
        {
            bool Value = true;
            byte[] buffer = new byte[1024];

            try
            {
                if (File.Exists(FileName))
                    File.Delete(FileName);
                Stream outStream = System.IO.File.Create(FileName);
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
                catch
                {
                    Value = false;
                }
                outStream.Close();
                inStream.Close();
                if (Value == false)
                    File.Delete(FileName);
            }
            catch
            {
                Value = false;
            }
            return Value;
        }



        #endregion

        public void Message(string data_id, string Level, string html)
        {
            // The chat text is taken after the emoji-text content class marker up to the next "<".
            // An empty message is always contained in LastContent and is therefore dropped.
            string msg = (html.Replace("~", "").Replace("webcast-chatroom___content-with-emoji-text\">", "~").Split('~')[1]).Split('<')[0];
            if (LastContent.Contains(msg) == false)
            {
                // The sender is the text before the first "：<" sequence, after its last ">".
                // Unlike InMessage, the blacklist here sees the name before KeepChinese filters
                // it.
                string nickname = (html.Replace("~", "").Replace("：<", "~").Split('~')[0].Split('>'))[(html.Replace("~", "").Replace("：<", "~").Split('~')[0].Split('>')).Length - 1];
                if (IsPingBiNickName(nickname) == false && IsPingBiKeyWord(msg) == false)
                {
                    while (true)
                    {
                        try
                        {
                            if (content == "")
                            {
                                nickname = KeepChinese(nickname);
                                // Chat without "@" is spoken when chkMess is on, prefixed with the
                                // sender when chkNickName is on.
                                if (chkMess.Checked == true && msg.Contains("@") == false)
                                {
                                    content = msg;
                                    if (chkNickName.Checked == true)
                                    {
                                        content = nickname + "说：" + msg;
                                    }

                                    Thread t = new Thread(new System.Threading.ThreadStart(speak));
                                    t.IsBackground = true;
                                    t.Start();
                                    break;
                                }
                                else if (chkAiTa.Checked == true && msg.Contains("@") == true)
                                {
                                    // An "@" message is spoken only if it has a space. After
                                    // removing "@", the first space-separated word is the
                                    // addressee and only the second word is read. "@小明 你好 呀" is
                                    // read as sender + "对小明说：你好".
                                    if (msg.Contains(" ") == true)
                                    {
                                        string tmpName = msg.Replace("@", "").Split(' ')[0];
                                        content = nickname + "对" + tmpName + "说：" + msg.Replace("@", "").Split(' ')[1];
                                        Thread t = new Thread(new System.Threading.ThreadStart(speak));
                                        t.IsBackground = true;
                                        t.Start();
                                    }
                                }
                                // Messages that match neither branch leave without speaking, so
                                // content stays "".
                                break;
                            }
                            else
                            {
                                Application.DoEvents();
                            }
                        }
                        catch
                        {
                            content = "";
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves the settings every time, start or stop. FileMode.Create truncates Voice.data, and
        /// the lines are written in the order frmMain_Load reads them. A missing voice type writes
        /// an empty line, because Convert.ToString(null) returns "".
        /// </summary>
        private void btnDone_Click(object sender, EventArgs e)
        {
            FileStream aFile = new FileStream("Voice.data", FileMode.Create);
            StreamWriter aWriter = new StreamWriter(aFile, Encoding.UTF8);
            VoiceSet.Clear();
            VoiceSet.Add(cmbVoiceType.SelectedItem);
            VoiceSet.Add(numVolume.Value);
            VoiceSet.Add(numSpeed.Value);
            VoiceSet.Add(txtRoomNum.Text);
            if (chkWelcome.Checked == true)
            {
                VoiceSet.Add("1");
            }
            else
            {
                VoiceSet.Add("0");
            }
            if (chkGift.Checked == true)
            {
                VoiceSet.Add("1");
            }
            else
            {
                VoiceSet.Add("0");
            }
            if (chkMess.Checked == true)
            {
                VoiceSet.Add("1");
            }
            else
            {
                VoiceSet.Add("0");
            }
            if (chkAiTa.Checked == true)
            {
                VoiceSet.Add("1");
            }
            else
            {
                VoiceSet.Add("0");
            }
            if (chkLevel.Checked == true)
            {
                VoiceSet.Add("1");
            }
            else
            {
                VoiceSet.Add("0");
            }
            VoiceSet.Add(txtLevel.Text);
            foreach (object item in VoiceSet)
            {
                aWriter.WriteLine(Convert.ToString(item));
            }
            aWriter.Close();
            setVoice();
            // The button text holds the state. Starting enables both timers; stopping disables
            // them and clears isStart, which also cuts off speech that is already playing.
            if (btnDone.Text == "开始")
            {
                btnDone.Text = "停止";
                btnDone.ForeColor = Color.Red;
                timerMessage.Enabled = true;
                timerClear.Enabled = true;
                isStart = true;
            }
            else
            {
                btnDone.Text = "开始";
                btnDone.ForeColor = Color.Black;
                timerMessage.Enabled = false;
                timerClear.Enabled = false;
                isStart = false;
            }
        }

        /// <summary>
        /// Maps the list position to the voice type code passed to MyVar.getBaiduVoice. With
        /// nothing selected (index −1), VoiceType keeps its previous value.
        /// </summary>
        public void setVoice()
        {
            if (this.cmbVoiceType.SelectedIndex == 0)
            {
                voice.VoiceType = 0;

            }
            else if (this.cmbVoiceType.SelectedIndex == 1)
            {
                voice.VoiceType = 1;
            }
            else if (this.cmbVoiceType.SelectedIndex == 2)
            {
                voice.VoiceType = 2;
            }
            else if (this.cmbVoiceType.SelectedIndex == 3)
            {
                voice.VoiceType = 3;
            }
            else if (this.cmbVoiceType.SelectedIndex == 4)
            {
                voice.VoiceType = 103;
            }
            else if (this.cmbVoiceType.SelectedIndex == 5)
            {
                voice.VoiceType = 5;
            }
            voice.Volume = numVolume.Value;
            // The 0–9 slider maps to −2…7; the default 5 becomes 3.
            voice.Speed = numSpeed.Value - 2;
        }

        /// <summary>
        /// Runs on a background thread and reads content as set by the handler that started it. The
        /// outer finally always frees the speaking slot, even when synthesis or playback fails.
        /// </summary>
        public void speak()
        {
            try
            {
                try
                {
                    Random rd = new Random();
                    // The file name is a timestamp followed by a random number from 0 to 9998, so
                    // clips made within the same second get different names. A missing TMP folder
                    // makes the call fail, and the failure is only logged.
                    string savevoicefile = Application.StartupPath + @"\TMP\" + DateTime.Now.ToString("yyyyMMddHHmmss" + rd.Next(0, 9999).ToString()) + ".mp3";
                    if (MyVar.getBaiduVoice(content, voice.Speed, voice.VoiceType, savevoicefile) == "ok")
                    {
                        //开始朗读
                        using (var reader = new Mp3FileReader(savevoicefile))
                        using (var pcmStream = WaveFormatConversionStream.CreatePcmStream(reader))
                        using (var blockAlignedStream = new BlockAlignReductionStream(pcmStream))
                        using (var waveOut = new WaveOut(WaveCallbackInfo.FunctionCallback()))
                        {
                            waveOut.Init(blockAlignedStream);
                            waveOut.Play();
                            while (waveOut.PlaybackState == PlaybackState.Playing)
                            {
                                // Polling ends playback early on stop, or when content has been
                                // reset elsewhere, for example by a handler's catch.
                                if (isStart == false)
                                {
                                    break;
                                }
                                if (content == "")
                                {
                                    break;
                                }
                                Application.DoEvents();
                            }
                        }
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
        /// Clearing isStart makes a running speak loop exit; the 300 ms pause gives that thread
        /// time to stop before the form goes away.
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
            // Set.data holds a serialized ArrayList whose first string is the saved login code. A
            // missing or unreadable file leaves logincode "", which then fails the comparison.
            FileStream aFile1 = new FileStream("Set.data", FileMode.OpenOrCreate);
            BinaryFormatter aBinaryFormat1 = new BinaryFormatter();
            string logincode = "";
            try
            {
                LoginCode = aBinaryFormat1.Deserialize(aFile1) as ArrayList;
                foreach (string code in LoginCode)
                {
                    logincode = code;
                    break;
                }
            }
            catch
            {
            }
            aFile1.Close();
            // Any mismatch with the code the server returns, including an empty or failed
            // response, opens the login dialog; cancelling it closes the main form.
            if (logincode != MyVar.SendRequest(MyVar.URL + "/jxcwgl/index.php/Home/Client/LoginCode", Encoding.UTF8))
            {
                frmLoginCode frmLoginCode = new frmLoginCode();
                if (frmLoginCode.ShowDialog() == DialogResult.OK)
                {

                }
                else
                {
                    this.Close();
                }
            }
        }

        /// <summary>
        /// If the server version is newer than Application.ProductVersion, this starts Update.exe
        /// and closes the form, which frmMain_Shown then detects with IsDisposed. Network, JSON or
        /// version-parse errors are ignored, so the program simply runs on.
        /// </summary>
        public void ShengJi()
        {
            try
            {
                getVer();
                Version CurVer = new Version(Application.ProductVersion);
                Version SerVer = new Version(_ver.ver);
                if (CurVer < SerVer)
                {
                    Process.Start(Application.StartupPath + @"\Update.exe");
                    this.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        public void getVer()
        {
            string verJson = MyVar.SendRequest(MyVar.URL + "/jxcwgl/index.php/Home/Client/Ver", Encoding.UTF8);
            // The server sends a list of version records. For each file in the startup folder,
            // getVer picks the record with the same name. A later matching file overwrites an
            // earlier one, and with no match _ver stays as it was.
            List<TVer> vs = JsonConvert.DeserializeObject<List<TVer>>(verJson);
            List<FileInfo> files = MyVar.GetInfo(Application.StartupPath);
            foreach (FileInfo d in files)
            {
                for (int i = 0; i < vs.Count; i++)
                {
                    if (d.Name == vs[i].name)
                    {
                        _ver = vs[i];
                        break;
                    }
                }
            }
        }

        private void btnWelcomeSet_Click(object sender, EventArgs e)
        {
            // Opens the nickname blacklist file with its associated program. Edits take effect at
            // once, because IsPingBiNickName rereads the file on every call.
            Process.Start(Application.StartupPath + @"\设置\屏蔽昵称.txt");
        }

        private void btnKeyWord_Click(object sender, EventArgs e)
        {
            // Opens the keyword list the same way; IsPingBiKeyWord rereads it on every call.
            Process.Start(Application.StartupPath + @"\设置\屏蔽关键字.txt");
        }
        /// <summary>
        /// 屏蔽处理
        /// </summary>
        /// <returns></returns>
        public bool IsPingBiNickName(string nickaName)
        {
            // A nickname is blocked only on an exact, whole-line match, using the system ANSI code
            // page. A missing file throws to the caller's catch, which then skips the item.
            bool a = false;
            string[] pingbiName = File.ReadAllLines(Application.StartupPath + @"\设置\屏蔽昵称.txt", Encoding.Default);
            for (int i = 0; i < pingbiName.Length; i++)
            {
                if (nickaName == pingbiName[i])
                {
                    a = true;
                }
            }
            return a;
        }
        /// <summary>
        /// 屏蔽弹幕内容
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool IsPingBiKeyWord(string message)
        {
            bool a = false;
            string[] pingbiCon = File.ReadAllLines(Application.StartupPath + @"\设置\屏蔽关键字.txt", Encoding.Default);
            for (int i = 0; i < pingbiCon.Length; i++)
            {
                // Keywords match as substrings, and empty lines are skipped so that they do not
                // block every message.
                if (pingbiCon[i] != "" && message.Contains(pingbiCon[i]) == true)
                {
                    a = true;
                }
            }
            return a;
        }


        #endregion
        /// <summary>
        /// 比照图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            // Compares the histogram of one fixed gift picture with that of every file in the gift
            // folder and prints the files scoring above 0.7. GetHistogram alters each loaded
            // bitmap, so the fixed picture is reloaded for every file.
            string tmpPath = Application.StartupPath + @"\gift\保时捷.png";
            string imgname = "";
            System.IO.DirectoryInfo directory = new System.IO.DirectoryInfo(Application.StartupPath + @"\gift");
            //遍历所有文件
            System.IO.FileInfo[] files = directory.GetFiles();
            foreach (FileInfo f in files)
            {
                //two image files
                var im = (Bitmap)Image.FromFile(tmpPath);
                int[] firstHistogram = GetHistogram(im);
                var im2 = (Bitmap)Image.FromFile(f.FullName);
                int[] secondHistogram = GetHistogram(im2);
                double result = GetResult(firstHistogram, secondHistogram);
                if (result > 0.7)
                {
                    Console.WriteLine(f.Name + "\r\n" + "相似度：" + result);
                    Console.WriteLine("--------------------------------------------");
                }
            }
        }

        #region 去阴影
        /// <summary>
        /// Averages each pixel's channels in place. Any average of 225 or less becomes 10, brighter
        /// pixels keep their gray value, so (200,210,220) turns into 10 and (240,240,240) stays
        /// 240. Returns the same bitmap, or null for null input or any failure.
        /// </summary>
        private unsafe Bitmap ToGray(Bitmap bmp, int mode)
        {
            if (bmp == null)
                return null;

            int w = bmp.Width, h = bmp.Height;
            try
            {
                byte avg = 0;
                BitmapData srcData = bmp.LockBits(
                  new Rectangle(0, 0, w, h),
                  ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb
                );
                byte* pIn = (byte*)srcData.Scan0.ToPointer();
                for (int y = 0; y < h; y++)
                {
                    for (int x = 0; x < w; x++)
                    {
                        avg = (byte)((pIn[0] + pIn[1] + pIn[2]) / 3.0f);

                        if (avg <= 225)
                        {
                            avg = 10;
                        }
                        pIn[0] = avg;
                        pIn[1] = avg;
                        pIn[2] = avg;
                        pIn += 3;
                    }
                    pIn += srcData.Stride - w * 3;
                }
                bmp.UnlockBits(srcData);
                return bmp;
            }
            catch
            {
                return null;
            }
        }


        #endregion

        /// <summary>
        /// Every 5000 ms while started.
        /// </summary>
        private void timerClear_Tick(object sender, EventArgs e)
        {
            ClearMemory();
        }

        /// <summary>
        /// Forces a full collection and finalizers in this process, then trims the working set of
        /// each process named CefSharp.BrowserSubprocess. Processes whose handle cannot be opened
        /// are skipped by the empty catch.
        /// </summary>
        public static void ClearMemory()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();

            System.Diagnostics.Process[] pes = System.Diagnostics.Process.GetProcesses();
            foreach (System.Diagnostics.Process pe in pes)
            {
                try
                {
                    if (pe.ProcessName == "CefSharp.BrowserSubprocess")
                    {
                        EmptyWorkingSet(pe.Handle);
                    }
                }
                catch
                {
                }
            }
        }
    }
}
