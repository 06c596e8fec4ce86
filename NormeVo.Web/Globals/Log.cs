/*
 * Appends a line to a per-day file named yyyy-MM-dd.txt under content/logs, creating the folder
 * when it is missing. It locates the folder through HttpRuntime rather than the request, so it
 * also works without a request context.
 */
using System;
using System.IO;
using System.Web;

namespace NormeVo.Globals
{
    public static class Log
    {
        /// <summary>
        /// 在 content/logs 下的当日日志文件中追加一行
        /// </summary>
        public static void SaveNote(string text)
        {
            string dir = Path.Combine(HttpRuntime.AppDomainAppPath, "content", "logs");
            Directory.CreateDirectory(dir);
            File.AppendAllText(Path.Combine(dir, DateTime.Now.ToString("yyyy-MM-dd") + ".txt"), text + Environment.NewLine);
        }
    }
}
