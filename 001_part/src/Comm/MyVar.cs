/*
 * Shared settings and helpers: a connection string and server URL read from app settings with
 * inline fallbacks, INI file access through kernel32, a plain GET helper, a text-to-speech
 * download and a directory listing. Failures are mostly returned as strings rather than thrown, so
 * callers must check the returned text: SendRequest prefixes "错误：", and getBaiduVoice returns
 * "ok", "no" or an exception message. GetInfo is the exception: it lets errors propagate.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace 抖音倒计时.Comm
{
    public static class MyVar
    {
        /// <summary>
        /// Read from appSettings; only when the key is missing is the inline connection string
        /// used.
        /// </summary>
        public static string DataBaseString = ConfigurationManager.AppSettings["DataBaseString"] ?? "Database=douyin;Data Source=203.0.113.10;Port=3306;User Id=<DB_USER>;Password=<DB_PASSWORD>;charset=utf8;pooling=true;max pool size=2048;Allow User Variables=True";


        public static string URL = ConfigurationManager.AppSettings["URL"] ?? "http://203.0.113.10:8080";
        public static int TimeDown = 0;

        /// <summary>
        /// GetPrivateProfileString takes value as the default text and writes at most size
        /// characters into result.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32")]
        public static extern long WritePrivateProfileString(string node, string key, string value, string filepath);

        [System.Runtime.InteropServices.DllImport("kernel32")]
        public static extern int GetPrivateProfileString(string node, string key, string value, StringBuilder result, int size, string filePath);

        /// <summary>
        /// 发送GET请求，返回页面内容
        /// </summary>
        /// <param name="url"></param>
        /// <param name="encoding"></param>
        /// <returns></returns>
        public static string SendRequest(string url, Encoding encoding)
        {
            // Sends with no proxy and a 3 second timeout, and does not follow redirects.
            HttpWebRequest httpWebRequest = WebRequest.Create(url) as HttpWebRequest;
            httpWebRequest.Proxy = null;
            httpWebRequest.Method = "GET";
            httpWebRequest.KeepAlive = false;
            httpWebRequest.AllowAutoRedirect = false;//获取或设置一个值，该值指示请求是否应跟随重定向响应

            httpWebRequest.Timeout = 3000;//超时设定

            httpWebRequest.UserAgent = "user-agent: Mozilla/5.0 (Windows NT 10.0; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/75.0.3770.100 Safari/537.36";
            try
            {
                //获取HttpWebResponse响应对象
                HttpWebResponse response = (HttpWebResponse)httpWebRequest.GetResponse();
                //从HttpWebResponse响应对象中拿到一个输入流，将服务器返回的数据取出来
                StreamReader stream = new StreamReader(response.GetResponseStream(), encoding);
                //页面的内容
                // Closing the response and its reader frees the connection for the next request.
                using (response) using (stream) return stream.ReadToEnd();
            }
            catch (Exception ex)
            {
                (ex as WebException)?.Response?.Close();
                // A timeout, DNS failure or HTTP error status all end here, so callers can tell
                // failure from page content only by this prefix.
                return "错误：" + ex.Message;
            }
        }
        public static string getBaiduVoice(string text, int Speed, int type, string mp3Path)
        {
            FileStream Fs = null;
            HttpWebResponse response = null;
            try
            {
                // Candidate pdt values, tried in this order; the first reply whose content type
                // contains "mp3" is kept.
                List<int> index = new List<int>();
                index.Add(20);
                index.Add(21);
                index.Add(25);
                index.Add(27);
                index.Add(30);
                index.Add(139);
                index.Add(200);
                index.Add(301);
                index.Add(503);
                index.Add(505);
                for (int i = 0; i < index.Count; i++)
                {
                    string url = "https://tts.baidu.com/text2audio?cuid=baiduid1&lan=zh&ctp=1&pdt=" + index[i].ToString() + "&per=" + type.ToString() + "&tex=" + text;
                    // Every attempt overwrites the same temp file before its content type is
                    // checked.
                    string path = "D:\\1.mp3";
                    Fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                    HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                    request.Timeout = 3000;
                    response = request.GetResponse() as HttpWebResponse;
                    Stream st = response.GetResponseStream();
                    byte[] bt = new byte[1024];
                    int readByte = st.Read(bt, 0, bt.Length);
                    while (readByte > 0)
                    {
                        Fs.Write(bt, 0, readByte);
                        readByte = st.Read(bt, 0, bt.Length);

                    }
                    Fs.Close();
                    st.Close();
                    // A non-audio reply is still written to the temp file and then overwritten by
                    // the next attempt. For example, if pdt 20 returns text and 21 returns
                    // audio/mp3, the loop logs 20, moves the file after 21 and returns "ok".
                    if (response.ContentType.Contains("mp3"))
                    {
                        // File.Move throws if mp3Path already exists, and the catch then returns
                        // that message.
                        File.Move(path, mp3Path);
                        return "ok";
                    }
                    else
                    {
                        // Waits 200 ms before trying the next pdt value.
                        Thread.Sleep(200);
                        Console.WriteLine("错误Pdt：" + index[i].ToString());
                    }
                }
                // Reached only when all ten values gave a non-MP3 reply; an exception at any value
                // ends the loop at once instead.
                return "no";
            }
            catch (Exception ex)
            {
                // Closes whatever the failing attempt left open.
                Fs?.Close();
                response?.Close();
                return ex.Message;

            }

        }
        //获取文档及文档夹列表
        public static List<FileInfo> GetInfo(string path)
        {
            try
            {
                List<FileInfo> fileInfo = new List<FileInfo>();
                // Returns both files and subdirectories, so directories are wrapped in FileInfo
                // too.
                string[] Dlist = Directory.GetFileSystemEntries(path);
                foreach (var d in Dlist)
                {
                    FileInfo finfo = new FileInfo(d);

                    if (finfo.Extension != " ")
                    {
                        fileInfo.Add(finfo);
                    }
                }

                return fileInfo;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}
