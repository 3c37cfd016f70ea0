// Stand-in for FineUIPro (an ASP.NET Web Forms UI control library): its helpers that send script
// to the browser (Alert, PageContext, ActiveWindow), done with plain JavaScript registered as
// startup script through the current page's ClientScript.
using System;
using System.Text;
using System.Web;
using System.Web.UI;

namespace FineUIPro
{
    public static class PageContext
    {
        /// <summary>Runs the script in the browser once the page has loaded.</summary>
        public static void RegisterStartupScript(string script)
        {
            CurrentPage().ClientScript.RegisterStartupScript(typeof(PageContext), NewKey(), script ?? "", true);
        }

        internal static Page CurrentPage()
        {
            HttpContext context = HttpContext.Current;
            Page page = context == null ? null : context.Handler as Page;
            if (page == null)
                throw new InvalidOperationException("No Web Forms page is handling the current request.");
            return page;
        }

        /// <summary>A fresh key, so that every script registered is rendered, in order.</summary>
        internal static string NewKey()
        {
            return "startup-" + Guid.NewGuid().ToString("N");
        }
    }

    public static class Alert
    {
        /// <summary>Shows the message in a browser alert box when the page loads.</summary>
        public static void ShowInTop(string message)
        {
            string script = "alert(" + HttpUtility.JavaScriptStringEncode(message ?? "", true) + ");";
            PageContext.CurrentPage().ClientScript.RegisterStartupScript(typeof(Alert), PageContext.NewKey(), script, true);
        }
    }

    /// <summary>
    /// Script for a page shown as a dialog: in an iframe of a parent page, or in a window opened by
    /// another page. "The owner" below is window.opener if there is one, else window.parent.
    /// </summary>
    public static class ActiveWindow
    {
        private const string Owner = "var w=window.opener||(window.parent!==window?window.parent:null);";

        /// <summary>
        /// Script that hands the values (as an array of strings) to the owner's function
        /// activeWindowWriteBack(values), if the owner page defines one.
        /// </summary>
        public static string GetWriteBackValueReference(params string[] values)
        {
            StringBuilder array = new StringBuilder("[");
            if (values != null)
            {
                for (int i = 0; i < values.Length; i++)
                {
                    if (i > 0) array.Append(',');
                    array.Append(HttpUtility.JavaScriptStringEncode(values[i] ?? "", true));
                }
            }
            array.Append(']');
            return "(function(v){" + Owner
                + "if(w&&typeof w.activeWindowWriteBack==='function'){w.activeWindowWriteBack(v);}})("
                + array + ");";
        }

        /// <summary>
        /// Script that makes the owner page post back (which also drops an iframe dialog, since the
        /// owner is rendered anew) and closes this window if it was opened as a window.
        /// </summary>
        public static string GetHidePostBackReference()
        {
            return "(function(){" + Owner
                + "if(w){if(typeof w.__doPostBack==='function'){w.__doPostBack('','');}else{w.location.href=w.location.href;}}"
                + "if(window.opener){window.close();}})();";
        }
    }
}
