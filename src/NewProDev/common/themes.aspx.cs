/*
 * Code-behind for a FineUIPro themes page; Page_Load adds nothing to PageBase.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FineUIPro;
namespace NewProDev.common
{
    public partial class themes : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
         
        }
    }
}
