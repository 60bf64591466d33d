/*
 * Holds shared settings read from the app config, with built-in fallbacks for all of them except
 * ComDataBaseString. It also has static helpers built on these settings for HTTP, database
 * queries, speech downloads and file listing. Each helper reports failure in its own way: as
 * returned text, as an exception from DataBaseMysql, or as an exception passed on to the caller.
 */
namespace 抖音弹幕姬.Comm
{
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data;
    using System.IO;
    using System.Net;
    using System.Text;

    public static class MyVar
    {
        /// <summary>
        /// Read once, when the class is first used. The fallback string turns on pooling, so the
        /// open and close in each MyVar.Query call can reuse connections.
        /// </summary>
        public static string DataBaseString = ConfigurationManager.AppSettings["DataBaseString"] ?? "Database=douyin;Data Source=203.0.113.10;Port=3306;User Id=app_user;Password=CHANGE_ME;charset=utf8;pooling=true;max pool size=2048;Allow User Variables=True";

        /// <summary>
        /// Has no fallback, so it is null when the key is missing.
        /// </summary>
        public static string ComDataBaseString = ConfigurationManager.AppSettings["ComDataBaseString"];

        public static string URL = ConfigurationManager.AppSettings["URL"] ?? @"http://203.0.113.10:8080";

        /// <summary>
        /// Base address that getBaiduVoice appends /text2audio and its query string to.
        /// </summary>
        public static string SpeechURL = ConfigurationManager.AppSettings["SpeechURL"] ?? "https://tts.baidu.com";


        /// <summary>
        /// Fetches url with GET and decodes the body with the given encoding. Redirects are not
        /// followed, and each request gives up after 3000 ms.
        /// </summary>
        public static string SendRequest(string url, Encoding encoding)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Proxy = null;
            request.Method = "GET";//访问方式 get post
            request.KeepAlive = false;
            request.AllowAutoRedirect = false;
            request.Timeout = 3000;  //设置超时时间
            request.UserAgent = "user-agent: Mozilla/5.0 (Windows NT 10.0; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/75.0.3770.100 Safari/537.36";
            try
            {
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                StreamReader reader = new StreamReader(response.GetResponseStream(), encoding);
                // Closing the response and its reader frees the connection for the next request.
                using (response) using (reader) return reader.ReadToEnd();
            }
            catch (Exception ex)
            {
                (ex as WebException)?.Response?.Close();
                // Failures are returned as text, not thrown, so callers must check for the 错误：
                // prefix before using the result.
                return "错误：" + ex.Message;
            }
        }

        /// <summary>
        /// Opens a fresh connection per call and closes it again; a failed open or query throws
        /// "1010:".
        /// </summary>
        public static DataTable Query(string sql)
        {
            DataBaseMysql dataBaseMysql = new DataBaseMysql();
            dataBaseMysql.Open();
            try
            {
                return dataBaseMysql.Query(sql);
            }
            finally
            {
                dataBaseMysql.Close();
            }
        }

        /// <summary>
        /// Retries up to 20 times until the response type reports mp3, then moves the file to
        /// mp3Path and returns "ok"; "no" when no try gave mp3. Speed is not used.
        /// </summary>
        public static string getBaiduVoice(string text, int Speed, int type, string mp3Path)
        {
            FileStream mp3File = null;
            HttpWebResponse res = null;
            try
            {
                int tries = 0;
                while (tries < 20)
                {
                    // per carries the type number and the text is percent-encoded, so text "a b"
                    // with type 0 ends in per=0&tex=a%20b.
                    string url = SpeechURL + "/text2audio?cuid=baiduid1&lan=zh&ctp=1&pdt=17&per=" + type + "&tex=" + Uri.EscapeDataString(text);
                    // Drive D: on Windows; elsewhere the folder "D:" in the working directory.
                    string filePath = @"D:\1.mp3".Replace('\\', Path.DirectorySeparatorChar);
                    // FileMode.Create empties any earlier file, so each try starts from zero
                    // bytes.
                    mp3File = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                    HttpWebRequest req = WebRequest.Create(url) as HttpWebRequest;
                    req.Timeout = 3000;
                    res = req.GetResponse() as HttpWebResponse;
                    Stream stream = res.GetResponseStream();
                    byte[] buffer = new byte[1024];
                    // Copies the body in 1024-byte blocks until Read returns 0 at the end of the
                    // stream.
                    int count = stream.Read(buffer, 0, buffer.Length);
                    while (count > 0)
                    {
                        mp3File.Write(buffer, 0, count);
                        count = stream.Read(buffer, 0, buffer.Length);
                    }
                    mp3File.Close();
                    stream.Close();
                    //判断文件内容
                    if (res.ContentType.Contains("mp3"))
                    {
                        // Throws if mp3Path already exists; the message is then returned instead
                        // of "ok".
                        File.Move(filePath, mp3Path);
                        return "ok";
                    }
                    // A response that is not mp3 only counts as a failed try, and its bytes stay
                    // in the file until the next try overwrites them.
                    tries++;
                }
                return "no";
            }
            catch (Exception ex)
            {
                // Any exception, such as a timeout, ends the retries at once, and its message is
                // returned instead of "ok" or "no".
                mp3File?.Close();
                res?.Close();
                return ex.Message;
            }
        }

        /// <summary>
        /// 获取音乐文件列表
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static List<FileInfo> GetInfo(string path)
        {
            try
            {
                List<FileInfo> fileInfos = new List<FileInfo>();
                // The entries include subdirectories as well as files, and each one is wrapped in
                // a FileInfo.
                string[] entries = Directory.GetFileSystemEntries(path);
                foreach (string entry in entries)
                {
                    FileInfo fileInfo = new FileInfo(entry);
                    if (fileInfo.Extension != " ")
                    {
                        fileInfos.Add(fileInfo);
                    }
                }
                return fileInfos;
            }
            catch (Exception err)
            {
                // A missing or unreadable path throws, and that exception reaches the caller.
                throw err;
            }
        }

    }


}
