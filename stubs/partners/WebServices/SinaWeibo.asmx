<%@ WebService Language="C#" Class="SinaWeibo" %>
// Partner stand-in for the passport's Weibo service: UpdateStatus checks the sign
// (md5 of passport id + key + sina_id + status) and appends the status to App_Data/timeline.txt.
using System;
using System.IO;
using System.Web;
using System.Web.Services;

[WebService(Namespace = "http://tempuri.org/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
public class SinaWeibo : WebService
{
    [WebMethod]
    public string UpdateStatus(string user_id, string api_key, string sina_id, string status, string sign)
    {
        if (user_id != Partners.Setting("PassportId") || api_key != Partners.Setting("PassportKey"))
            return "error:unknown passport";
        if (sign != Partners.Md5(user_id + api_key + sina_id + status, false))
            return "error:invalid sign";
        File.AppendAllText(HttpContext.Current.Server.MapPath("~/App_Data/timeline.txt"), sina_id + "\t" + status + Environment.NewLine);
        return "ok:" + sina_id;
    }
}
