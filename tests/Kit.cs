using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What the tests share: the page the browser shows, the files beside the exe, calls into the forms.</summary>
public static class Kit
{
    public static readonly string Dir = Application.StartupPath;
    public static readonly string PageFile = Path.Combine(Path.GetTempPath(), "standin-page.html");
    public static readonly StringWriter Output = new StringWriter();
    public const string End = "<div data-id=\"end\"></div>";
    private static readonly List<Form> forms = new List<Form>();

    static Kit()
    {
        // Relative paths such as Voice.data then resolve beside the exe.
        Environment.CurrentDirectory = Dir;
        Environment.SetEnvironmentVariable("CEF_STANDIN_PAGE", PageFile);
        TextWriter console = Console.Out;
        // Synchronized keeps writes from other threads from interleaving inside the tee.
        Console.SetOut(TextWriter.Synchronized(new Tee(Output, console)));
    }

    /// <summary>Clears what one test leaves beside the exe.</summary>
    public static void Reset()
    {
        // Copied with ToList first, since disposing a form removes it from OpenForms while it is
        // being enumerated.
        foreach (Form form in Application.OpenForms.Cast<Form>().Concat(forms).ToList())
        {
            form.Dispose();
        }
        forms.Clear();
        foreach (string file in Directory.GetFiles(Path.Combine(Dir, "gift")).Concat(Directory.GetFiles(Path.Combine(Dir, "TMP"))))
        {
            File.Delete(file);
        }
        // File.Delete does not throw when the file is already gone.
        File.Delete(Path.Combine(Dir, "设置", "Config.txt"));
        File.Delete("Voice.data");
        Page("");
    }

    /// <summary>Keeps the form, and so its timers, until the test ends.</summary>
    public static T Keep<T>(T form) where T : Form
    {
        forms.Add(form);
        return form;
    }

    public static void Page(string html)
    {
        File.WriteAllText(PageFile, html);
    }

    public static string Img(string id)
    {
        return "https://127.0.0.1:18443/img/" + id + ".png~tplv-obj.png";
    }

    public static string GiftLine(string id, string nick, string img, int count)
    {
        // GiftLine("g1", "小明abc", "rose", 2) gives the nick with a full-width colon, then 送出了 with
        // the image, then "&nbsp;×&nbsp;2".
        return "<div data-id=\"" + id + "\"><span>" + nick + "：</span><span>送出了 <img src=\"" + Img(img) + "\"></span><span>&nbsp;×&nbsp;" + count + "</span></div>";
    }

    public static string EntryLine(string id, string nick, int level)
    {
        // The level is part of the grade image name, for example user_grade_level_v5_10.png for
        // level 10.
        return "<div data-id=\"" + id + "\"><img src=\"https://127.0.0.1:18443/img/user_grade_level_v5_" + level + ".png\"><span class=\"nick\">" + nick + "</span><span>来了</span></div>";
    }

    public static string ChatLine(string id, string nick, string message)
    {
        return "<div data-id=\"" + id + "\"><span>" + nick + "：</span><span class=\"webcast-chatroom___content-with-emoji-text\">" + message + "</span></div>";
    }

    public static string Overlay(string nick, string img, string gift)
    {
        // Unlike GiftLine, the overlay names the gift in text after the image.
        return "<xg-danmu class=\"xgplayer-danmu danmu\"><span>" + nick + "：送出了<img src=\"" + Img(img) + "\">&nbsp;" + gift + "</span></xg-danmu>";
    }

    /// <summary>The gift image that the stand-in image host serves for the id.</summary>
    public static void SaveImage(string id, string file)
    {
        new WebClient().DownloadFile(Img(id), Path.Combine(Dir, "gift", file));
    }

    public static void SaveBlankImage(string file)
    {
        new Bitmap(4, 4).Save(Path.Combine(Dir, "gift", file), ImageFormat.Png);
    }

    public static object Call(object target, string method, params object[] args)
    {
        try
        {
            // The method is found by name among public and non-public instance methods; an unknown
            // name ends in a NullReferenceException.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            // Rethrows the handler's own exception so that assertions see its type and message,
            // not the reflection wrapper.
            throw e.InnerException;
        }
    }

    /// <summary>Runs an event handler of the form as its control would.</summary>
    public static void Click(object form, string handler)
    {
        // The form itself is passed as sender.
        Call(form, handler, form, EventArgs.Empty);
    }

    public static T Get<T>(object target, string field)
    {
        return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    public static bool WaitFor(Func<bool> condition, int milliseconds = 10000)
    {
        DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
        while (!condition())
        {
            if (DateTime.Now > end)
            {
                return false;
            }
            // DoEvents lets form timers and UI-thread callbacks run while waiting, checking every
            // 20 ms.
            Application.DoEvents();
            Thread.Sleep(20);
        }
        return true;
    }

    /// <summary>
    /// Runs the program's Main; when the login-code dialog opens, hands it to onDialog, then closes it.
    /// </summary>
    public static void RunMain(Assembly program, Action<Form> onDialog)
    {
        bool handled = false;
        // A WinForms timer ticks on the UI thread inside Main's message loop, so it can find the
        // dialog every 100 ms.
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (sender, e) =>
        {
            Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "frmLoginCode");
            if (dialog != null && !handled)
            {
                // The flag and Stop make sure onDialog runs once, even if a tick is already
                // queued.
                handled = true;
                timer.Stop();
                onDialog(dialog);
                dialog.Close();
            }
        };
        timer.Start();
        // Blocks until Main returns, which happens after the dialog and the main form are closed.
        program.EntryPoint.Invoke(null, null);
        timer.Dispose();
        // Fails the test if the login-code dialog never appeared.
        Assert.True(handled);
    }

    private class Tee : TextWriter
    {
        private readonly TextWriter first;
        private readonly TextWriter second;

        public Tee(TextWriter first, TextWriter second)
        {
            this.first = first;
            this.second = second;
        }

        public override Encoding Encoding => Encoding.UTF8;

        /// <summary>
        /// Only Write(char) is overridden; TextWriter's other Write methods pass through it.
        /// </summary>
        public override void Write(char value)
        {
            first.Write(value);
            second.Write(value);
        }
    }
}

/// <summary>A local HTTP server that answers every request with one body and records the requests.</summary>
public sealed class FakeServer : IDisposable
{
    /// <summary>
    /// Raised by one for each server, so a new listener never takes the prefix of an earlier one.
    /// </summary>
    private static int port = 18090;
    /// <summary>
    /// The tex query value of each request in arrival order, or null for a request without one.
    /// </summary>
    public readonly List<string> Texts = new List<string>();
    private readonly HttpListener listener = new HttpListener();

    /// <summary>The address of the server started last; each gets a port of its own.</summary>
    public static string Url { get; private set; }

    public FakeServer(string contentType, byte[] body)
    {
        Url = "http://127.0.0.1:" + port++;
        listener.Prefixes.Add(Url + "/");
        listener.Start();
        new Thread(() =>
        {
            try
            {
                while (true)
                {
                    // GetContext blocks; once Dispose closes the listener it throws, and the empty
                    // catch ends the thread.
                    HttpListenerContext context = listener.GetContext();
                    lock (Texts)
                    {
                        Texts.Add(HttpUtility.ParseQueryString(context.Request.Url.Query)["tex"]);
                    }
                    context.Response.ContentType = contentType;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }
            catch (Exception)
            {
            }
        }) { IsBackground = true }.Start();
    }

    public static FakeServer Speech()
    {
        // Answers every request with the bytes of 加时.mp3 as audio.
        return new FakeServer("audio/mp3", File.ReadAllBytes(Path.Combine(Kit.Dir, "设置", "加时.mp3")));
    }

    public void Dispose()
    {
        listener.Close();
    }
}
