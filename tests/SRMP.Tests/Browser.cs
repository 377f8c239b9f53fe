/*
 * Acts as a web browser for the tests. A Browser keeps one cookie container, so the session that
 * SignedIn opens carries over to later requests, and each response becomes a Page. Post scrapes a
 * page's form fields as a browser would submit them, applies the test's changes and posts to the
 * form's action. Click and PostBack first add the button or event fields, and Send performs every
 * request. The static helpers go to the database directly to seed rows and check results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using MySqlConnector;
using Xunit;

namespace SRMP.Tests
{
    /// <summary>A page as the browser got it.</summary>
    public class Page
    {
        /// <summary>
        /// The address the response came from after any redirects, so tests judge where an action
        /// led by its end.
        /// </summary>
        public string Url;
        public string Html;
        /// <summary>
        /// Raw bytes for downloads; Html is the same bytes read as UTF-8.
        /// </summary>
        public byte[] Body;
        /// <summary>
        /// Error statuses land here too, since Send turns a WebException that has a response into a
        /// Page.
        /// </summary>
        public int Status;
        public override string ToString() { return Url + "\n" + Html; }
    }

    /// <summary>Drives the started site as a browser does: cookies, GET, post back with the form's fields.</summary>
    public class Browser
    {
        /// <summary>
        /// SRMP_URL and SRMP_DB override the site and database; both must belong to the same
        /// deployment, since tests seed with Sql and read the results through pages.
        /// </summary>
        public static readonly string Site = Environment.GetEnvironmentVariable("SRMP_URL") ?? "http://127.0.0.1:8080/";
        public static readonly string Db = Environment.GetEnvironmentVariable("SRMP_DB")
            ?? "Server=127.0.0.1;Port=3307;Database=srmp;User ID=root;CharSet=utf8mb4";
        /// <summary>
        /// Each Browser is one session; a new one starts signed out.
        /// </summary>
        private readonly CookieContainer cookies = new CookieContainer();

        public static Browser SignedIn(string log = "admin", string password = "123456")
        {
            Browser b = new Browser();
            // The credentials go through the real sign-in button; success is judged by the
            // redirect ending at Index.aspx.
            Page p = b.Click(b.Get("login.aspx"), "Btn_Login", new Dictionary<string, string> { { "txtUsernameLogin", log }, { "txtPasswordLogin", password } });
            if (!p.Url.EndsWith("Index.aspx")) throw new Exception("sign-in failed: " + p);
            return b;
        }

        public Page Get(string url)
        {
            // Relative urls resolve against Site as the Uri class does: a Site without a trailing
            // / has its last segment replaced.
            return Send(new Uri(new Uri(Site), url), null, null);
        }

        /// <summary>Posts the page's form back with its fields, changed as given, and files where they are given (multipart).</summary>
        public Page Post(Page page, IDictionary<string, string> changes, params (string Field, string Name, byte[] Content)[] files)
        {
            // A list, because a name can occur more than once, as with several selected options.
            List<KeyValuePair<string, string>> fields = Fields(page.Html);
            foreach (var c in changes)
            {
                // A change replaces every field of that name; a null value removes the field
                // without adding one, as an unchecked box would.
                fields.RemoveAll(f => f.Key == c.Key);
                if (c.Value != null) fields.Add(new KeyValuePair<string, string>(c.Key, c.Value));
            }
            // The first form's action, HTML-decoded and resolved against the page's own address;
            // with no form it is empty and the post goes back to page.Url.
            string action = HttpUtility.HtmlDecode(Regex.Match(page.Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
            Uri uri = new Uri(new Uri(page.Url), action);
            if (files.Length == 0)
            {
                StringBuilder body = new StringBuilder();
                foreach (var f in fields) body.Append(HttpUtility.UrlEncode(f.Key)).Append('=').Append(HttpUtility.UrlEncode(f.Value)).Append('&');
                return Send(uri, "application/x-www-form-urlencoded", Encoding.UTF8.GetBytes(body.ToString()));
            }
            // A fresh random boundary is unlikely to occur inside any field value.
            string boundary = "SRMP" + Guid.NewGuid().ToString("N");
            MemoryStream multipart = new MemoryStream();
            Action<string> write = text => { byte[] b = Encoding.UTF8.GetBytes(text); multipart.Write(b, 0, b.Length); };
            // Multipart fields are written as plain text, without URL encoding.
            foreach (var f in fields) write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\n\r\n" + f.Value + "\r\n");
            foreach (var file in files)
            {
                write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + file.Field + "\"; filename=\"" + file.Name + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                // File bytes go in as they are, not through the text encoder, so binary content is
                // sent unchanged.
                multipart.Write(file.Content, 0, file.Content.Length);
                write("\r\n");
            }
            write("--" + boundary + "--\r\n");
            return Send(uri, "multipart/form-data; boundary=" + boundary, multipart.ToArray());
        }

        /// <summary>Clicks a submit button, or an image button (name.x / name.y), with files where they are given.</summary>
        public Page Click(Page page, string button, IDictionary<string, string> changes = null, params (string Field, string Name, byte[] Content)[] files)
        {
            // Copied so that the button fields do not change the caller's dictionary.
            var all = new Dictionary<string, string>(changes ?? new Dictionary<string, string>());
            Match m = Regex.Match(page.Html, "<input[^>]*type=\"(submit|image)\"[^>]*name=\"" + Regex.Escape(button) + "\"[^>]*>");
            // The attributes may come in either order, so both orders are tried; group 1 holds
            // submit or image either way.
            if (!m.Success) m = Regex.Match(page.Html, "<input[^>]*name=\"" + Regex.Escape(button) + "\"[^>]*type=\"(submit|image)\"[^>]*>");
            if (!m.Success) throw new Exception("no button " + button + " in " + page);
            // An image button posts click coordinates as name.x and name.y, as browsers do; a
            // submit button posts its own value, or an empty one when it has none.
            if (m.Groups[1].Value == "image") { all[button + ".x"] = "5"; all[button + ".y"] = "5"; }
            else all[button] = HttpUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value);
            return Post(page, all, files);
        }

        /// <summary>__doPostBack(target, argument)</summary>
        public Page PostBack(Page page, string target, string argument, IDictionary<string, string> changes = null)
        {
            var all = new Dictionary<string, string>(changes ?? new Dictionary<string, string>());
            // These are the hidden fields the client's __doPostBack fills; ASP.NET raises the
            // named control's postback event with the argument, such as Command$Delete$1 for a
            // grid.
            all["__EVENTTARGET"] = target;
            all["__EVENTARGUMENT"] = argument;
            return Post(page, all);
        }

        private static List<KeyValuePair<string, string>> Fields(string html)
        {
            var fields = new List<KeyValuePair<string, string>>();
            foreach (Match m in Regex.Matches(html, "<input[^>]*>"))
            {
                // An input without a type counts as text.
                string type = Attr(m.Value, "type") ?? "text", name = Attr(m.Value, "name");
                // Buttons are left out, since only the clicked one is sent and Click adds it.
                if (name == null || type == "submit" || type == "image" || type == "button") continue;
                // Checkboxes and radios count only when their tag contains checked; a checked box
                // without a value posts on.
                if ((type == "checkbox" || type == "radio") && !m.Value.Contains("checked")) continue;
                fields.Add(new KeyValuePair<string, string>(name, Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : "")));
            }
            foreach (Match m in Regex.Matches(html, "<select([^>]*)>(.*?)</select>", RegexOptions.Singleline))
            {
                MatchCollection options = Regex.Matches(m.Groups[2].Value, "<option([^>]*)>");
                foreach (Match o in options)
                    if (o.Value.Contains("selected")) fields.Add(new KeyValuePair<string, string>(Attr(m.Value, "name"), Attr(o.Value, "value")));
                // Each selected option posts its value. A single select with nothing selected
                // posts its first option, as a browser does, while a multiple select posts
                // nothing.
                if (!m.Groups[1].Value.Contains("multiple") && options.Count > 0 && !m.Groups[2].Value.Contains("selected"))
                    fields.Add(new KeyValuePair<string, string>(Attr(m.Value, "name"), Attr(options[0].Value, "value")));
            }
            // Textarea content is HTML-decoded to the text a browser would send.
            foreach (Match m in Regex.Matches(html, "<textarea([^>]*)>(.*?)</textarea>", RegexOptions.Singleline))
                fields.Add(new KeyValuePair<string, string>(Attr(m.Value, "name"), HttpUtility.HtmlDecode(m.Groups[2].Value)));
            return fields;
        }

        private static string Attr(string tag, string name)
        {
            // Only double-quoted attributes preceded by whitespace match, so name does not hit
            // data-name; anything else gives null.
            Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
            return m.Success ? HttpUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        private Page Send(Uri uri, string contentType, byte[] body)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(uri);
            req.CookieContainer = cookies;
            // A body makes a POST; without one the request is a GET.
            if (body != null)
            {
                req.Method = "POST";
                req.ContentType = contentType;
                using (Stream s = req.GetRequestStream()) s.Write(body, 0, body.Length);
            }
            HttpWebResponse res;
            // HttpWebRequest throws on error statuses; the filter keeps those that have a response
            // as pages, while failures with no response still throw.
            try { res = (HttpWebResponse)req.GetResponse(); }
            catch (WebException e) when (e.Response != null) { res = (HttpWebResponse)e.Response; }
            using (res)
            {
                MemoryStream received = new MemoryStream();
                // Read once into memory so the same bytes give both Html and Body.
                res.GetResponseStream().CopyTo(received);
                using (StreamReader r = new StreamReader(new MemoryStream(received.ToArray()), Encoding.UTF8))
                    return new Page { Url = res.ResponseUri.ToString(), Html = r.ReadToEnd(), Body = received.ToArray(), Status = (int)res.StatusCode };
            }
        }

        /// <summary>The index of the grid row on the page whose data key is the given value.</summary>
        public static string RowIndex(Page page, string key, string value)
        {
            // Matches a row rendered with data-index followed by data-key-<key> holding the value;
            // gives an empty string when no row matches.
            return Regex.Match(page.Html, "data-index=\"(\\d+)\" data-key-" + key + "=\"" + value + "\"").Groups[1].Value;
        }

        /// <summary>Form fields as name, value pairs.</summary>
        public static Dictionary<string, string> Fields(params string[] pairs)
        {
            var fields = new Dictionary<string, string>();
            // Names and values alternate; a repeated name keeps its last value, and an odd count
            // throws on the last name.
            for (int i = 0; i < pairs.Length; i += 2) fields[pairs[i]] = pairs[i + 1];
            return fields;
        }

        /// <summary>Adds a staff account, in service, whose password is 123456.</summary>
        public static void AddUser(string log, string name, string popedom)
        {
            // The id is one above the current largest; log, name and popedom are spliced into the
            // SQL as quoted literals, so none may contain a single quote.
            Sql("insert into Os_User (Eo_UserId, Eo_UserLog, Eo_UserName, Eo_UserPwd, Eo_UserPopedom, Eo_UserState, Eo_UserWeave)"
                + " select max(Eo_UserId)+1, '" + log + "', '" + name + "', 'E10ADC3949BA59ABBE56E057F20F883E', '" + popedom + "', '在职', '在编' from Os_User");
        }

        /// <summary>A request to a page (a postback of a form the administrator got, or a first visit) refused as a signed-out visitor
        /// gets the sign-in script alone, and as a staff member holding no function goes to PageError.</summary>
        public static void Refused(Func<Browser, Page> request)
        {
            // A fresh Browser has no cookies, so this is the signed-out attempt; the function
            // receives the browser so that it can replay a form the administrator got.
            Page signedOut = request(new Browser());
            Assert.Contains("alert('请先登录！')", signedOut.Html);
            Assert.DoesNotContain("<form", signedOut.Html);
            // The user t000, with an empty popedom, is created once and reused on later runs;
            // count(*) arrives as a long.
            if (Convert.ToInt64(Sql("select count(*) from Os_User where Eo_UserLog='t000'")) == 0) AddUser("t000", "无权教工", "");
            Assert.EndsWith("/PageError.aspx", request(SignedIn("t000")).Url);
        }

        /// <summary>Runs SQL against the site's database and gives the first column of the first row.</summary>
        public static object Sql(string sql)
        {
            using (MySqlConnection c = new MySqlConnection(Db))
            {
                c.Open();
                // Goes straight to the database, past the site; ExecuteScalar gives null for
                // statements that return no rows, such as inserts and deletes.
                return new MySqlCommand(sql, c).ExecuteScalar();
            }
        }
    }
}
