// Stand-in for CefSharp, the embedded Chromium browser (a renderer), which is not served here and
// needs Windows. There is no JavaScript engine: the "page" is the text of the local file named by
// the environment variable CEF_STANDIN_PAGE, read again at every script evaluation and returned as
// its result, and shown read-only in the control. Without the variable the page is empty.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CefSharp
{
    public class CefSettings
    {
        public Dictionary<string, string> CefCommandLineArgs = new Dictionary<string, string>();
        public string Locale;
        public string CachePath;
        public bool PersistSessionCookies;
        public string AcceptLanguageList;
    }

    public static class Cef
    {
        public static bool Initialize(CefSettings settings)
        {
            return true;
        }
    }

    public class JavascriptResponse
    {
        public bool Success;
        public object Result;
    }

    public interface IRequestContext { }
    public interface IPopupFeatures { }
    public interface IWindowInfo { }
    public interface IBrowserSettings { }

    public enum WindowOpenDisposition { Unknown }

    public interface IWebBrowser
    {
        void Load(string url);
        IBrowser GetBrowser();
    }

    public interface IBrowser
    {
        List<string> GetFrameNames();
        IFrame GetFrame(string name);
    }

    public interface IFrame
    {
        Task<JavascriptResponse> EvaluateScriptAsync(string script, string scriptUrl = "about:blank", int startLine = 1, TimeSpan? timeout = null);
    }

    public interface ILifeSpanHandler
    {
        bool DoClose(IWebBrowser browserControl, IBrowser browser);
        void OnAfterCreated(IWebBrowser browserControl, IBrowser browser);
        void OnBeforeClose(IWebBrowser browserControl, IBrowser browser);
        bool OnBeforePopup(IWebBrowser browserControl, IBrowser browser, IFrame frame, string targetUrl, string targetFrameName, WindowOpenDisposition targetDisposition, bool userGesture, IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings, ref bool noJavascriptAccess, out IWebBrowser newBrowser);
    }

    public static class WebBrowserExtensions
    {
        /// <summary>No JavaScript engine stands behind the page, so the script runs nothing.</summary>
        public static void ExecuteScriptAsync(this IWebBrowser browser, string script)
        {
        }
    }
}

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : Control, IWebBrowser, IBrowser, IFrame
    {
        private readonly TextBox view = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };

        public ILifeSpanHandler LifeSpanHandler { get; set; }

        public ChromiumWebBrowser(string address) : this(address, null)
        {
        }

        public ChromiumWebBrowser(string address, IRequestContext requestContext)
        {
            Controls.Add(view);
            Load(address);
        }

        public void Load(string url)
        {
            ReadPage();
        }

        public IBrowser GetBrowser()
        {
            return this;
        }

        public List<string> GetFrameNames()
        {
            return new List<string> { "" };
        }

        public IFrame GetFrame(string name)
        {
            return this;
        }

        public Task<JavascriptResponse> EvaluateScriptAsync(string script, string scriptUrl = "about:blank", int startLine = 1, TimeSpan? timeout = null)
        {
            return Task.FromResult(new JavascriptResponse { Success = true, Result = ReadPage() });
        }

        private string ReadPage()
        {
            string file = Environment.GetEnvironmentVariable("CEF_STANDIN_PAGE");
            string page = string.IsNullOrEmpty(file) || !File.Exists(file) ? "" : File.ReadAllText(file);
            if (view.Text != page)
            {
                view.Text = page;
            }
            return page;
        }
    }
}
