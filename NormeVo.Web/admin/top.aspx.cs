/*
 * Admin top-frame page that fills in the logged-in admin's uid before sending its HTML. Render
 * captures the page's normal output in a buffer, swaps the {admin:uid} placeholder for the uid
 * from the admin cookie, then writes the result to the real writer.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

using NormeVo.Models;
using NormeVo.Globals;
using NormeVo.OleDbDAL;


namespace NormeVo.Web.admin
{
    public partial class top : System.Web.UI.Page
    {
        protected override void Render(HtmlTextWriter writer)
        {
            //首先创建一个StringWriter来替换默认的HtmlTextWriter   
            StringWriter strWriter = new StringWriter();
            HtmlTextWriter hwriter = new HtmlTextWriter(strWriter);
            //创建完替换后，让系统去完成输出到html客户端控件所有内容放入Stringwriter中   
            base.Render(hwriter);
            // Closing flushes all rendered markup into strWriter before it is read.
            hwriter.Close();

            //关闭掉后，客户端输出的<form..........>全部内容就存在strWriter里面，是一个字符串.也是现在我们需要的一些致关重要的html源码。   
            strWriter.Close();
            string htmlContent = strWriter.ToString();

            UserModel cookies = AdminCookiesInfo.Load();
            // Every occurrence of the placeholder is replaced by the uid text.
            htmlContent = htmlContent.Replace("{admin:uid}", cookies.uid.ToString());
            writer.Write(htmlContent);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
