using System.Web;

namespace Maticsoft.Common
{
    /// <summary>Client scripts written into the current response.</summary>
    public static class JScript
    {
        /// <summary>Alert, then go to the given page; the rest of the page is not rendered.</summary>
        public static void AlertAndRedirect(string msg, string url)
        {
            var response = HttpContext.Current.Response;
            response.Write("<script type=\"text/javascript\">alert('" + MessageBox.Js(msg) + "');window.location.href='" + MessageBox.Js(url) + "';</script>");
            response.End();
        }
    }
}
