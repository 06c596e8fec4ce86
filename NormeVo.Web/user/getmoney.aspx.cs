/*
 * Builds the withdrawal history page by post-processing its own rendered markup. Render captures
 * the output as a string and takes the text V6.GetTemplateLoop returns. It fills one copy of that
 * text per record of the signed-in user, puts the remaining balance in, and then swaps the filled
 * copies in for the original text.
 */
using System;
using System.Collections.Generic;
using NormeVo.Globals;
using NormeVo.Models;
using NormeVo.OleDbDAL.user;
using System.Web.UI;

namespace NormeVo.Web.user
{
    public class getmoney : System.Web.UI.Page
    {
        protected override void Render(HtmlTextWriter writer)
        {
            System.IO.StringWriter sw = new System.IO.StringWriter();
            HtmlTextWriter htw = new HtmlTextWriter(sw);
            // base.Render writes into the StringWriter, so nothing reaches the real writer until
            // the final Write.
            base.Render(htw);
            htw.Close();
            sw.Close();

            string page = sw.ToString();

            string page_list = "";
            string loop_content = V6.GetTemplateLoop(page);
                                                             
            UserModel userdata = UserCookiesInfo.Load();
            List<GetMoneyModel> getMoneyList = GetMoneyDAL.GetList(userdata.id);

            foreach (GetMoneyModel getMoney in getMoneyList)
            {
                string loop_item_content = loop_content
                    .Replace("{item:get_time}", getMoney.get_time.ToString())
                    .Replace("{item:money}", getMoney.money.ToString())
                    .Replace("{item:status}", StringFormat.GetMoneyStatus(getMoney.status))
                                                             ;

                page_list += loop_item_content;
            }

            decimal money_left = GetMoneyDAL.MoneyLeft(userdata.id);
            // This replacement runs before the loop swap, so the loop text must not contain
            // {user:money_left` or the swap would no longer find it. With no records, the loop
            // text is replaced by an empty string.
            page = page.Replace("{user:money_left}", money_left.ToString());
            // 替换掉模板中列表部分
            page = page.Replace(loop_content, page_list); ;
            writer.Write(page);
        }

        protected void Page_Load(object sender, EventArgs e)
        {

        }


    }
}
