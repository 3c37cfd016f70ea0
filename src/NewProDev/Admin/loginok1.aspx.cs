/*
 * Checks a submitted username and password against Users and, on success, starts a session and
 * redirects to Main.aspx. The password is compared in DES-encrypted form, and users with userFlag
 * 0 are refused. Each failure writes an alert script that goes back a page. LoginSuccess stores
 * the user in session and sets a cookie of URL-encoded JSON with id, name and flag; both last 60
 * minutes.
 */
using System;
using System.Web;
using Newtonsoft.Json;
using System.Text;

using System.Web.UI;
using System.Web.UI.WebControls;

using NewProDev;
using Maticsoft.BLL;
namespace NewProDev.Admin
{
    public class loginok1 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string username = Request["username"].Trim();
            string pass = Request["pass"].Trim();

            Maticsoft.BLL.Users userBll = new Maticsoft.BLL.Users();
            System.Collections.Generic.List<Maticsoft.Model.Users> userList = userBll.GetModelList("userName='" + username.Replace("'", "''") + "'");
            // Only the first match is used if several rows share the name.
            Maticsoft.Model.Users model = userList.Count == 0 ? null : userList[0];
            if (model != null)
            {
                  // The input is encrypted with the same routine so it can be compared against the
                  // stored encrypted value.
                  if(model.userPwd== Maticsoft.DBUtility.DESEncrypt.Encrypt(pass))
                  {
                     if( model.userFlag==0)  { Response.Write("<script>alert('用户未启用，请联系管理员！');history.back();</script>"); }
                     else
                     {
                         //存储seesion
                         LoginSuccess(model);
                     }
                  }
                  else
                  { Response.Write("<script>alert('用户名或密码错误！');history.back();</script>"); 
                  }

            }
            else
            { Response.Write("<script>alert('用户名或密码错误！');history.back();</script>");  }

        }
        private void LoginSuccess(Maticsoft.Model.Users user)
        {
           
            HttpContext.Current.Session["adminUser"] = user;
            HttpContext.Current.Session.Timeout = 60;
            Session["username"] = user.userName;

            // Only these three fields go into the cookie.
            string jsonStr = JsonConvert.SerializeObject(new { user.userId, user.userName, user.userFlag });
            HttpCookie cookie = new HttpCookie("adminUser");
            cookie.HttpOnly = true;
            cookie.Expires = System.DateTime.Now.AddMinutes(60);        //过期时间
            cookie.Value = HttpUtility.UrlEncode(jsonStr, Encoding.GetEncoding("UTF-8"));                  //写入内容
            Response.Cookies.Add(cookie);
         
            // Passing false lets the request finish instead of being ended at the redirect.
            Response.Redirect("./Main.aspx" , false);
        }
       
       
    }
}
