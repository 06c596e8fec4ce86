/*
 * Lets a logged-in user change their own password. On a valid submit, the old and new passwords
 * both go through V6.md5. UserDAL.CheckPwd checks the old value against the stored one for the
 * cookie's user id, and only on a match does UserDAL.UpdatePwd save the new value.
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


namespace NormeVo.Web.user
{
    public partial class edit_pwd : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        
        protected void Button1_Click(object sender, EventArgs e)
        {
            if (this.IsValid)
            {
                // Both values go through the same function, so CheckPwd compares like with like.
                string _old_pwd = V6.md5(txt_old_pwd.Text);
                string _new_pwd = V6.md5(txt_new_pwd.Text);


               
                // The id comes from the cookie, not the form, so only the caller's own record is
                // checked and changed.
                UserModel um = UserCookiesInfo.Load();

                
                //检查原始密码对不对
                
                
                if (UserDAL.CheckPwd(um.id, _old_pwd) > 0) 
                {
                    //修改密码
                    int num = UserDAL.UpdatePwd(um.id, _new_pwd);
                    // Zero rows updated shows the retry message even though the old password
                    // matched.
                    if (num > 0)
                    {
                        this.msg.Text = "恭喜，密码修改成功";
                    }
                    else
                    {
                        this.msg.Text = "修改失败，请重试";
                    }
                }
                else
                {
                    //不对
                    this.msg.Text = "对不起，旧密码错误";
                }
            }
        }
    }
}
