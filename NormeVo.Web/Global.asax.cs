/*
 * Starts a repeating timer when the application starts and, on each tick, runs the report import
 * and update tasks in sequence. When the application ends, it logs the shutdown and fires a
 * request at the site's own task page. The timer's period comes from the configured
 * task_monitor_seconds.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Net;
using System.Timers;
using System.IO;
using NormeVo.Models;
using NormeVo.OleDbDAL;
using NormeVo.Globals;
using Taobao.Top.Api;
using Taobao.Top.Api.Request;

namespace NormeVo.Web
{
    public class Global : System.Web.HttpApplication
    {
        /// <summary>
        /// Guards Application_Start so the timer is created at most once per Global instance; it is
        /// set to 1 after the first call.
        /// </summary>
        private int start = 0;

        protected void Application_Start(object sender, EventArgs e)
        {
            if (start == 0)
            {
                //初始化定时器
                ConfigModel config = ConfigDAL.Load();
                // Seconds are turned into the milliseconds Timer expects, so 30 configured seconds
                // gives 30000.
                int interval = config.task_monitor_seconds * 1000;

                var myTimer = new System.Timers.Timer(interval);

                //指定时间间隔内干的事情...
                myTimer.Elapsed += new System.Timers.ElapsedEventHandler(myTimer_Elapsed);

                myTimer.Enabled = true;
                myTimer.AutoReset = true;
            }
            start = 1; //防止IIS回收应用程成后，再次调用appstart
        }

        private void myTimer_Elapsed(object source, System.Timers.ElapsedEventArgs e)
        {
            // Runs on a thread-pool thread with no request behind it. The three tasks run one
            // after another, so each starts only after the previous one returns.
            YourTask();
            AutoImportReport.DoTask();
            ReportDAL.UpdateTask();

        }

        private void YourTask()
        {


        }

       


        protected void Session_Start(object sender, EventArgs e)
        {

        }

        protected void Application_BeginRequest(object sender, EventArgs e)
        {

        }

        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {

        }

        protected void Application_Error(object sender, EventArgs e)
        {

        }

        protected void Session_End(object sender, EventArgs e)
        {

        }

        protected void Application_End(object sender, EventArgs e)
        {
             //在应用程序关闭时运行的代码
         
             //记录应用日志
             Log.SaveNote(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")+":Application End!");
             System.Threading.Thread.Sleep(2000);

            //发起自动更新请求
             //应用结束时没有请求，取网站设置中的网址；数据访问层要用上下文找到数据库
             if (HttpContext.Current == null)
                 HttpContext.Current = new HttpContext(new System.Web.Hosting.SimpleWorkerRequest("task.aspx", "", TextWriter.Null));
             // TrimEnd drops trailing slashes so the joined address has exactly one slash before
             // task.aspx.
             string baseurl = ConfigDAL.Load().url.TrimEnd('/');
             string purl = string.Format("{0}/task.aspx", baseurl);
             HttpWebRequest myReq = WebRequest.Create(purl) as HttpWebRequest;
             //不等待应答：应用结束前这个请求无法被处理
             myReq.BeginGetResponse(null, null);

        }

    }
}
