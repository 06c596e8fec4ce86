using System.Web.UI;

namespace NormeVo.Globals
{
    /// <summary>
    /// 前台页面基类
    /// </summary>
    public class BasePage : Page
    {
    }

    /// <summary>
    /// 母版页基类
    /// </summary>
    public class BaseMasterPage : MasterPage
    {
    }
}
