/*
 * Site is shared by every test class through the "site" collection. It deletes the database, runs
 * start.sh, and waits until the sitemap answers; its Sql and SmtpLog let tests read and change
 * state behind the pages. Browser acts as one visitor: Get reads a page, and Post sends back that
 * page's form the way an ASP.NET Web Forms page expects. Both record Url and Html, which the next
 * Post relies on.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace SiteTests
{
    // Starts the site with the repository's start command, on a fresh database, once for all tests.
    public class Site : IDisposable
    {
        public static readonly string Root = FindRoot();
        readonly Process process;

        public Site()
        {
            // The database file is removed before start; File.Delete does nothing when the file is
            // absent.
            File.Delete(Path.Combine(Root, "src/App_Data/APIDB.db"));
            // The process is kept so Dispose can stop it together with its children.
            process = Process.Start(new ProcessStartInfo("bash", "start.sh") { WorkingDirectory = Root });
            var browser = new Browser();
            // Polls every two seconds, swallowing errors while the server is not yet listening.
            // After 122 failed tries, about four minutes, startup is reported as failed.
            for (var tries = 0; ; tries++)
            {
                try
                {
                    // The site counts as ready once the sitemap handler returns a urlset document.
                    if (browser.Get("/sitemap.ashx").Contains("<urlset")) return;
                }
                catch (Exception) { }
                if (tries > 120) throw new Exception("the site did not start");
                Thread.Sleep(2000);
            }
        }

        public static string SmtpLog()
        {
            return File.ReadAllText(Path.Combine(Root, ".run/smtp.log"));
        }

        public static string Sql(string sql)
        {
            // The SQL goes to the sqlite3 shell as one argument, so several statements separated
            // by ';' run in one call. The output has one row per line with columns joined by '|'.
            // It is trimmed, so a query with no rows gives "".
            var sqlite = Process.Start(new ProcessStartInfo("sqlite3", new[] { Path.Combine(Root, "src/App_Data/APIDB.db"), sql }) { RedirectStandardOutput = true });
            var output = sqlite.StandardOutput.ReadToEnd();
            sqlite.WaitForExit();
            return output.Trim();
        }

        static string FindRoot()
        {
            // Walks up from the test output directory to the first directory that holds start.sh.
            var dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "start.sh"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }

        public void Dispose()
        {
            // Kill(true) ends the whole process tree, so everything the script started stops along
            // with bash.
            process.Kill(true);
        }
    }

    /// <summary>
    /// xUnit creates one Site for every class in the collection and disposes it after the last
    /// test.
    /// </summary>
    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<Site> { }

    // A visitor: keeps its cookies, follows redirects, and posts a page's form back the way a browser does.
    public class Browser
    {
        /// <summary>
        /// Each Browser has its own cookie container, which keeps the session and the login between
        /// requests. Relative URLs resolve against the site root on port 80, and HttpClient follows
        /// redirects itself.
        /// </summary>
        readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri("http://localhost/") };
        public string Html;
        public Uri Url;

        public string Get(string url)
        {
            return Read(client.GetAsync(url).Result);
        }

        // Posts the form of the page last read, with its current values changed by fields (named by control
        // ID), as the control named by submit (a button, an image button, or a control that posts back) sends it.
        public string Post(string submit, params (string Id, string Value)[] fields)
        {
            // The starting values are the page's hidden, text and password inputs; checkboxes,
            // radio buttons and buttons are left out.
            var form = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(Html, "<input [^>]*>"))
            {
                var type = Attr(input.Value, "type");
                if (type == "hidden" || type == "text" || type == "password")
                    form[WebUtility.HtmlDecode(Attr(input.Value, "name"))] = WebUtility.HtmlDecode(Attr(input.Value, "value") ?? "");
            }
            foreach (Match select in Regex.Matches(Html, "<select [^>]*name=\"([^\"]+)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                // A select sends its selected option, or its first option when none is marked, as
                // a browser does.
                var selected = Regex.Match(select.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                if (!selected.Success) selected = Regex.Match(select.Groups[2].Value, "<option[^>]* value=\"([^\"]*)\"");
                if (selected.Success) form[WebUtility.HtmlDecode(select.Groups[1].Value)] = WebUtility.HtmlDecode(selected.Groups[1].Value);
            }
            foreach (Match area in Regex.Matches(Html, "<textarea [^>]*name=\"([^\"]+)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
                form[WebUtility.HtmlDecode(area.Groups[1].Value)] = WebUtility.HtmlDecode(area.Groups[2].Value.TrimStart('\n'));
            foreach (var field in fields)
                form[Name(field.Id)] = field.Value;
            // The control is found by an id that ends in submit, possibly after naming-container
            // ids joined by '_'.
            var control = Regex.Match(Html, "<(input|select|a)[^>]*id=\"(\\w+_)?" + submit + "\"[^>]*>").Value;
            var action = WebUtility.HtmlDecode(Regex.Match(Html, "<form [^>]*action=\"([^\"]*)\"").Groups[1].Value);
            // Image buttons send click coordinates as name.x and name.y, and submit buttons send
            // their own name and value. Anything else is raised through __EVENTTARGET, as
            // __doPostBack does.
            if (Attr(control, "type") == "image")
            {
                form[Name(submit) + ".x"] = "1";
                form[Name(submit) + ".y"] = "1";
            }
            else if (Attr(control, "type") == "submit")
                form[Name(submit)] = Attr(control, "value");
            else
                form["__EVENTTARGET"] = Name(submit);
            // The action is resolved against the current Url, so a relative action still works
            // after a redirect.
            return Read(client.PostAsync(new Uri(Url, action), new FormUrlEncodedContent(form)).Result);
        }

        string Name(string id)
        {
            // Looks for a name attribute ending in the id, after a naming-container prefix ending
            // in '$'. Link buttons have no such name, so the name comes from their __doPostBack
            // call, where the quotes appear as &#39;.
            var name = Regex.Match(Html, "name=\"([^\"]*\\$)?" + id + "\"").Value;
            if (name == "")
                name = "name=\"" + Regex.Match(Html, "__doPostBack\\(&#39;(([^&]*\\$)?" + id + ")&#39;").Groups[1].Value + "\"";
            // For name="ctl00$Body$MenuLinkButton", Substring(6, length - 7) drops the six
            // characters of name=" and the closing quote, which leaves ctl00$Body$MenuLinkButton.
            return WebUtility.HtmlDecode(name.Substring(6, name.Length - 7));
        }

        static string Attr(string tag, string name)
        {
            // The leading space keeps a name such as type from matching the end of a longer
            // attribute name.
            var match = Regex.Match(tag, " " + name + "=\"([^\"]*)\"");
            return match.Success ? match.Groups[1].Value : null;
        }

        string Read(HttpResponseMessage response)
        {
            // RequestMessage is the last request after any redirects, so Url is the page actually
            // shown.
            Url = response.RequestMessage.RequestUri;
            Html = response.Content.ReadAsStringAsync().Result;
            // Url and Html are set before this check, and the exception carries the body, so the
            // server's error page appears in the test output.
            if (response.StatusCode != HttpStatusCode.OK) throw new HttpRequestException(response.StatusCode + " " + Url + "\n" + Html);
            return Html;
        }
    }
}
