/*
 * Drives the web application over HTTP on the local loopback address the way a browser would, and
 * talks straight to its MySQL database for setup and checks. One Site holds one HttpClient whose
 * handler shares the public CookieContainer, so any cookie the site sets, such as after Login,
 * goes with every later Get, Post, PostBack and Call on that instance. Every response passes
 * through Read, which records the final address and charset and fails the test on a non-success
 * status. FormFields scrapes a page's inputs, selects and textareas so PostBack can resend an
 * ASP.NET form with chosen edits.
 */
using System.Collections.Generic;
using Xunit;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace NewProDev.Tests
{
    /// <summary>Drives the running site on 127.0.0.1:8080 as a browser does, and reaches its database.</summary>
    public class Site
    {
        /// <summary>
        /// Relative paths such as Admin/... passed to Get, Post and Call resolve against this base
        /// address.
        /// </summary>
        public const string Root = "http://127.0.0.1:8080/";
        /// <summary>
        /// Used by Scalar and Execute; the utf8mb4 charset lets the non-ASCII names the tests
        /// insert and compare travel intact.
        /// </summary>
        public const string ConnectionString = "Server=127.0.0.1;Database=newprodev;User ID=newprodev;Password=newprodev;CharSet=utf8mb4;SslMode=None";
        private readonly HttpClient http;
        /// <summary>
        /// Public so a test can read or seed cookies; the handler built in the constructor uses
        /// this same container.
        /// </summary>
        public readonly CookieContainer Cookies = new CookieContainer();
        /// <summary>The address of the last page reached, after redirects.</summary>
        public string Url { get; private set; }
        /// <summary>The charset the last answer declared.</summary>
        public string CharSet { get; private set; }

        public Site()
        {
            // The handler keeps HttpClient's default redirect following, so Url and the returned
            // body belong to the page the redirects end on.
            http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies }) { BaseAddress = new System.Uri(Root) };
        }

        /// <summary>
        /// Each call builds a new Site, so no test shares cookies or session with another.
        /// </summary>
        public static Site LoggedIn()
        {
            var site = new Site();
            site.Login("admin", "admin123");
            return site;
        }

        public string Login(string user, string pass)
        {
            // Posts the login fields directly instead of going through PostBack, so no login page
            // has to be fetched and scraped first.
            return Post("Admin/loginok1.aspx", new Dictionary<string, string> { ["username"] = user, ["pass"] = pass });
        }

        /// <summary>
        /// All responses pass through here: Url and CharSet are set before the status check, so
        /// they describe even a failing answer, and the assert message carries status, address and
        /// body so the server's error page shows in the test output.
        /// </summary>
        private string Read(HttpResponseMessage response)
        {
            Url = response.RequestMessage.RequestUri.ToString();
            CharSet = response.Content.Headers.ContentType?.CharSet;
            string body = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.IsSuccessStatusCode, response.StatusCode + " " + Url + "\n" + body);
            return body;
        }

        public string Get(string path)
        {
            // Blocks on .Result; every helper here is synchronous.
            return Read(http.GetAsync(path).Result);
        }

        public string Post(string path, IEnumerable<KeyValuePair<string, string>> fields)
        {
            return Read(http.PostAsync(path, new FormUrlEncodedContent(fields)).Result);
        }

        /// <summary>
        /// Finds one attribute in one tag, double- or single-quoted, ignoring case, and
        /// HTML-decodes it; an absent or unquoted attribute gives null. The required whitespace
        /// before the name keeps "name" from matching inside "data-name". Group 2 holds
        /// double-quoted text and group 3 single-quoted, e.g. value='a&amp;amp;b' gives "a&amp;b".
        /// </summary>
        private static string Attr(string tag, string name)
        {
            var m = Regex.Match(tag, "\\s" + name + "\\s*=\\s*(\"([^\"]*)\"|'([^']*)')", RegexOptions.IgnoreCase);
            return m.Success ? WebUtility.HtmlDecode(m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value) : null;
        }

        /// <summary>The values a browser would post from the page's form, as name/value pairs.</summary>
        public static Dictionary<string, string> FormFields(string html)
        {
            var fields = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(html, "<input\\b[^>]*>", RegexOptions.IgnoreCase))
            {
                // An input without a type counts as text, as in a browser.
                string tag = m.Value, name = Attr(tag, "name"), type = (Attr(tag, "type") ?? "text").ToLowerInvariant();
                // Buttons are left out here; PostBack adds only the one it presses.
                if (name == null || type == "submit" || type == "button" || type == "image" || type == "file") continue;
                // Unchecked boxes and radios post nothing; among same-named inputs, a later one
                // overwrites an earlier one.
                if ((type == "checkbox" || type == "radio") && !Regex.IsMatch(tag, "\\schecked", RegexOptions.IgnoreCase)) continue;
                // A checked checkbox without a value posts "on", as browsers do.
                fields[name] = Attr(tag, "value") ?? (type == "checkbox" ? "on" : "");
            }
            // Singleline lets the lazy .*? cross line breaks while still stopping at each select's
            // own closing tag.
            foreach (Match m in Regex.Matches(html, "<select\\b([^>]*)>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                string name = Attr(m.Groups[1].Value, "name");
                var options = Regex.Matches(m.Groups[2].Value, "<option\\b[^>]*>", RegexOptions.IgnoreCase).Cast<Match>().Select(o => o.Value).ToList();
                // The first option marked selected wins, else the first option; a select with no
                // options adds nothing.
                string chosen = options.FirstOrDefault(o => Regex.IsMatch(o, "\\sselected", RegexOptions.IgnoreCase)) ?? options.FirstOrDefault();
                if (name != null && chosen != null) fields[name] = Attr(chosen, "value");
            }
            foreach (Match m in Regex.Matches(html, "<textarea\\b([^>]*)>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                string name = Attr(m.Groups[1].Value, "name");
                // Leading line breaks after the opening tag are dropped before decoding, so the
                // posted text matches what the page shows.
                if (name != null) fields[name] = WebUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'));
            }
            return fields;
        }

        /// <summary>Posts the page's form back, with the given fields changed and, unless null, the named submit button pressed.</summary>
        public string PostBack(string path, string html, string button, IDictionary<string, string> changes = null, string eventTarget = null, string eventArgument = null)
        {
            var fields = FormFields(html);
            // Changes can also add fields the page lacks, e.g. the ppdelid ids the delete tests
            // post.
            if (changes != null) foreach (var c in changes) fields[c.Key] = c.Value;
            if (button != null)
            {
                // Only input tags are searched, by name or id; the button's own name and value are
                // then posted so the server sees which button was pressed.
                var tag = Regex.Matches(html, "<input\\b[^>]*>", RegexOptions.IgnoreCase).Cast<Match>().Select(m => m.Value)
                    .FirstOrDefault(t => Attr(t, "name") == button || Attr(t, "id") == button);
                Assert.True(tag != null, "no button " + button + " on " + path);
                fields[Attr(tag, "name")] = Attr(tag, "value") ?? "";
            }
            // Mimics a script postback, e.g. target AspNetPager1 with argument "2" asks the pager
            // for page 2; a missing argument is sent as empty.
            if (eventTarget != null) { fields["__EVENTTARGET"] = eventTarget; fields["__EVENTARGUMENT"] = eventArgument ?? ""; }
            return Post(path, fields);
        }

        /// <summary>Calls a page method as the page scripts do; returns its answer ("d").</summary>
        public JsonNode Call(string path, string method, object args)
        {
            // Null args becomes the empty object {}; the JSON content type is what ASP.NET page
            // methods expect.
            var body = new StringContent(System.Text.Json.JsonSerializer.Serialize(args ?? new { }), Encoding.UTF8, "application/json");
            string text = Read(http.PostAsync(path + "/" + method, body).Result);
            // Page methods wrap their result in "d"; JsonNode.Parse throws if the body is not
            // JSON.
            return JsonNode.Parse(text)["d"];
        }

        public static object Scalar(string sql, params (string, object)[] args)
        {
            using (var conn = new MySqlConnection(ConnectionString))
            using (var cmd = new MySqlCommand(sql, conn))
            {
                foreach (var (name, value) in args) cmd.Parameters.AddWithValue(name, value);
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Returns the affected row count; tests use it for seeding inserts.
        /// </summary>
        public static int Execute(string sql, params (string, object)[] args)
        {
            using (var conn = new MySqlConnection(ConnectionString))
            using (var cmd = new MySqlCommand(sql, conn))
            {
                foreach (var (name, value) in args) cmd.Parameters.AddWithValue(name, value);
                conn.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>A code no other test run uses.</summary>
        public static string Unique(string prefix)
        {
            // Time of day to the millisecond plus a counter, e.g. prefix PK at 09:15:30.123 after
            // two earlier calls gives PK0915301233. The counter keeps values within one run
            // distinct even in the same millisecond.
            return prefix + System.DateTime.Now.ToString("HHmmssfff") + System.Threading.Interlocked.Increment(ref counter);
        }
        /// <summary>
        /// Shared by every caller; Interlocked keeps increments distinct when tests run in
        /// parallel.
        /// </summary>
        private static int counter;
    }
}
