/*
 * Sets the site up once. The button saves the site settings with a newly generated des3_key, then
 * creates or updates the admin account. When both writes report changed rows, it writes
 * install_lock.txt in this page's folder. Each page load checks for that file and, if it exists,
 * hands V6.RE a notice that the system is already installed.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;
using System.IO;


using NormeVo.Globals;
using NormeVo.Models;
using NormeVo.OleDbDAL;

namespace NormeVo.Web.install
{
    public partial class _default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (System.IO.File.Exists(Server.MapPath("install_lock.txt")) == true)
            {
                string body = "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />";
                body += "系统已经安装，如需重新删除，请删除install/install_lock.txt";
                V6.RE(body);
                
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            
            // IsValid reflects the page's validators, so nothing is written unless every validator
            // on the form passed.
            if (IsValid)
            {


                string uid = txt_uid.Text.Trim();
                // The user name is trimmed but the password is not, so leading or trailing spaces
                // become part of the hashed password.
                string pwd = V6.md5(txt_pwd.Text);

               
                ConfigModel amodel = new ConfigModel();
                amodel.site_name = txt_site_name.Text.Trim();
                amodel.home_title = txt_home_title.Text.Trim();
                amodel.domain = txt_domain.Text.Trim();
                amodel.url = txt_url.Text.Trim();
                // The callback pages key Crypto3DES with des3_key when they build user tokens, so
                // this new key applies to every token encrypted from now on.
                amodel.des3_key = V6.GetRndStr(24);
                amodel.install_time = DateTime.Now;


                 ConfigModel mmodel = InstallDAL.Load();
                
                 
                 int result = InstallDAL.UpdateConfig(amodel);//修改网站基本设置
                 // The insert runs only for a new name, but the update below always runs. An
                 // existing admin therefore just gets the password replaced, and result_admin
                 // counts the update's rows in both cases.
                 if (InstallDAL.CheckAdminUid(uid) == 0)
                 {
                     InstallDAL.InsertAdmin(uid, pwd);//添加网站管理员账户
                 }
                 int result_admin = InstallDAL.UpdateAdmin(uid, pwd);//修改网站管理员账户

                    // Only a run where both counts are above zero writes the lock file. Otherwise
                    // the message shows both counts, e.g. "result_config-1:result_admin-0", and
                    // the form can be sent again.
                    if (result > 0 && result_admin > 0)
                    {
                        StreamWriter sw = new StreamWriter(Server.MapPath("install_lock.txt"));
                        sw.Write(DateTime.Now);
                        sw.Close();
                        sw.Dispose();

                        msg.Text = "安装成功，请删除install文件，<a href=\"../\">进入首页</a>";
                    }
                    else
                    {
                        msg.Text = "安装失败，请重试:" + "result_config-" + result + ":" + "result_admin-" + result_admin;
                    }
                    

            }
           
        }
        
       
    }
}
