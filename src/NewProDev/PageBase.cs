using System.Web.UI;

namespace NewProDev
{
    /// <summary>Base class of the pages that need the postback's event argument or the logged-in user.</summary>
    public class PageBase : Page
    {
        /// <summary>The __EVENTARGUMENT of the current postback, or "" if there is none.</summary>
        protected string GetRequestEventArgument()
        {
            return Request.Form["__EVENTARGUMENT"] ?? "";
        }

        /// <summary>The user loginok1 stored in the session at login, or null if nobody is logged in.</summary>
        protected Maticsoft.Model.Users GetIdentityUser()
        {
            return Session["adminUser"] as Maticsoft.Model.Users;
        }
    }
}
