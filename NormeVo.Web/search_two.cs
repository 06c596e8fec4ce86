/*
 * A search page whose button sends the browser back to search.aspx with the typed text added to
 * the current query's q terms.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FredCK.FCKeditorV2;

namespace NormeVo.Web
{
    public class search_two : System.Web.UI.Page
    {
        protected HtmlForm aspnetForm;
        protected TextBox TextBox1;
        protected Button Button1;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // Each part is URL-encoded on its own and joined by a literal plus, which decodes as a
            // space, so q=red plus "car" yields q=red+car, read as "red car".
            string url = string.Format("search.aspx?q={0}+{1}", Server.UrlEncode(Request.QueryString["q"]), Server.UrlEncode(TextBox1.Text));
            Response.Redirect(url);
        }

    }
}
