/*
 * Tests the login page with a fresh Site. The right password reaches the main page and sets an
 * HttpOnly adminUser cookie with the user name but no password field. A wrong password, an unknown
 * user and a disabled user each get an alert instead.
 */
using Xunit;

namespace NewProDev.Tests
{
    public class LoginTests
    {
        [Fact]
        public void RightPasswordReachesMainWithSession()
        {
            var site = new Site();
            string main = site.Login("admin", "admin123");
            Assert.EndsWith("/Admin/Main.aspx", site.Url);
            Assert.Contains("当前用户：admin", main);
            // The cookie value is URL-encoded JSON, so it is decoded before being searched.
            var cookie = site.Cookies.GetCookies(new System.Uri(Site.Root))["adminUser"];
            Assert.Contains("\"userName\":\"admin\"", System.Net.WebUtility.UrlDecode(cookie.Value));
            Assert.DoesNotContain("userPwd", System.Net.WebUtility.UrlDecode(cookie.Value));
            Assert.True(cookie.HttpOnly);
        }

        [Fact]
        public void WrongPasswordOrUnknownUserIsRefused()
        {
            var site = new Site();
            Assert.Contains("alert('用户名或密码错误！')", site.Login("admin", "wrong"));
            Assert.Equal("utf-8", site.CharSet);
            Assert.Contains("alert('用户名或密码错误！')", new Site().Login(Site.Unique("nobody"), "admin123"));
        }

        [Fact]
        public void DisabledUserIsToldSo()
        {
            string name = Site.Unique("off");
            // Copies admin's stored password so that "admin123" is accepted, and sets userFlag to
            // 0.
            Site.Execute("insert into tUsers (userName, userPwd, userFlag) select @n, userPwd, 0 from tUsers where userName='admin'", ("@n", name));
            Assert.Contains("alert('用户未启用，请联系管理员！')", new Site().Login(name, "admin123"));
        }
    }
}
