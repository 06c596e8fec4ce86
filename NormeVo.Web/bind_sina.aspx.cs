/*
 * Decrypts the taobao_user_nick query value with the configured 3DES key and writes the decrypted
 * text straight into the response; nothing is stored.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;

using NormeVo.Models;
using NormeVo.Globals;
using NormeVo.OleDbDAL;

namespace NormeVo.Web
{
    public partial class bind_taobao : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string nick = Request.QueryString["taobao_user_nick"];
            Crypto3DES des = new Crypto3DES();
            ConfigModel config = ConfigDAL.Load();
            des.Key = config.des3_key;
            // The value decrypts only if it was produced by Encrypt3DES under the same des3_key.
            nick = des.Decrypt3DES(nick); //我们的UserId

            Response.Write(nick);
        }


    }
}
