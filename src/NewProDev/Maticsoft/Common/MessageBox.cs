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
    }
}
