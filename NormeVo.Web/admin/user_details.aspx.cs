/*
 * Admin page that shows one user's details and lets the admin set that user's password. Both
 * Render and btn1_Click take the user id from the id query value. Render buffers the normal page
 * output, loads the user through UserDAL.GetDetails and replaces each {item:...} placeholder with
 * a field. btn1_Click passes the new password through V6.md5 and stores it for that id with
 * UserDAL.UpdatePwd.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using NormeVo.Models;
using NormeVo.Globals;
using NormeVo.OleDbDAL;
using System.IO;

namespace NormeVo.Web.admin
{
    public partial class user_details : System.Web.UI.Page
    {
        protected override void Render(HtmlTextWriter writer)
        {
            //首先创建一个StringWriter来替换默认的HtmlTextWriter   
            StringWriter strWriter = new StringWriter();
            HtmlTextWriter hwriter = new HtmlTextWriter(strWriter);
            //创建完替换后，让系统去完成输出到html客户端控件所有内容放入Stringwriter中   
            base.Render(hwriter);
            // Closing flushes the whole rendered page into strWriter before the placeholders are
            // replaced.
            hwriter.Close();

            //关闭掉后，客户端输出的<form..........>全部内容就存在strWriter里面，是一个字符串.也是现在我们需要的一些致关重要的html源码。   
            strWriter.Close();
            string htmlContent = strWriter.ToString();

            int iid = 0;
            // A missing or non-numeric id leaves iid at 0; for example, "?id=abc" looks up user 0.
            Int32.TryParse(Request.QueryString["id"], out iid);

            // Default label for non-admins; only is_admin == 1 switches it to the green label.
            string is_admin_text = "<font color=gray>否</font>";


            UserModel m = UserDAL.GetDetails(iid);

            if (m.is_admin == 1) is_admin_text = "<font color=green>是</font>";


            htmlContent = htmlContent.Replace("{item:id}", m.id.ToString());
            // Free-text fields are HTML-encoded so their content shows as text, while numbers and
            // times are inserted through ToString.
            htmlContent = htmlContent.Replace("{item:uid}", HttpUtility.HtmlEncode(m.uid));
            htmlContent = htmlContent.Replace("{item:email}", HttpUtility.HtmlEncode(m.email));
            htmlContent = htmlContent.Replace("{item:alipay}", HttpUtility.HtmlEncode(m.alipay));
            htmlContent = htmlContent.Replace("{item:alipay_name}", HttpUtility.HtmlEncode(m.alipay_name));
            htmlContent = htmlContent.Replace("{item:introducer}", m.introducer.ToString());
            htmlContent = htmlContent.Replace("{item:qq}", HttpUtility.HtmlEncode(m.qq));
            htmlContent = htmlContent.Replace("{item:tel}", HttpUtility.HtmlEncode(m.tel));
            htmlContent = htmlContent.Replace("{item:reg_time}", m.reg_time.ToString());
            htmlContent = htmlContent.Replace("{item:reg_ip}", HttpUtility.HtmlEncode(m.reg_ip));
            htmlContent = htmlContent.Replace("{item:login_time}", m.login_time.ToString());
            htmlContent = htmlContent.Replace("{item:login_ip}", HttpUtility.HtmlEncode(m.login_ip));
            // Inserted as is because it is markup built above.
            htmlContent = htmlContent.Replace("{item:is_admin_text}", is_admin_text);


            writer.Write(htmlContent);

        }

        protected void Page_Load(object sender, EventArgs e)
        {

        }
        protected void btn1_Click(object sender, EventArgs e)
        {
            if (this.IsValid)
            {
                int iid = 0;
                // Same id parsing as Render, so the password goes to the user being shown.
                Int32.TryParse(Request.QueryString["id"], out iid);

                string pwd = NormeVo.Globals.V6.md5(this.txt_new_pwd.Text);

                // A positive row count shows the success message; otherwise the page asks to
                // retry.
                int num = UserDAL.UpdatePwd(iid, pwd);
                if (num > 0)
                    this.msg.Text = "恭喜，更新成功";
                else
                    this.msg.Text = "更新失败，请重试";
            }
        }
    }
}
