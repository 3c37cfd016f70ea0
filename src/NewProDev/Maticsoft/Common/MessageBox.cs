using System.Web;

namespace Maticsoft.Common
{
    /// <summary>Writes alert scripts straight into the current response.</summary>
    public static class MessageBox
    {
        internal static string Js(string s)
        {
            return (s ?? "").Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "").Replace("\n", "\\n");
        }

        public static void Show(string msg)
        {
            HttpContext.Current.Response.Write("<script type=\"text/javascript\">alert('" + Js(msg) + "');</script>");
        }

        /// <summary>Alert, then go to the given page.</summary>
        public static void Show(string msg, string url)
        {
            HttpContext.Current.Response.Write("<script type=\"text/javascript\">alert('" + Js(msg) + "');window.location.href='" + Js(url) + "';</script>");
        }

        /// <summary>Closes the window the page is shown in (a popup opened by another page).</summary>
        public static void ClosePage()
        {
            HttpContext.Current.Response.Write("<script type=\"text/javascript\">window.close();</script>");
        }
    }
}
