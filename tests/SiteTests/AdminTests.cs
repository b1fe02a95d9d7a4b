/*
 * Drives the admin pages through a logged-in Browser, then checks the effects on the public pages,
 * in the Menu and Pass tables through Site.Sql, or in the SMTP log. Each test that changes a
 * setting stores the seeded value again at its end, because all classes share one site and
 * database and other tests assert on those values. The menu test saves and restores its whole
 * table in a finally block.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace SiteTests
{
    /// <summary>
    /// Joining the "site" collection gives this class the same running site as the other test
    /// classes. xUnit runs the tests of one collection one at a time, so no two tests change the
    /// database at once.
    /// </summary>
    [Collection("site")]
    public class AdminTests
    {
        /// <summary>
        /// The login page is read first because Post sends the form of the page last read. The
        /// returned browser sits wherever the login redirected: admin.aspx after the right
        /// password, login.aspx after a wrong one, as the password test checks.
        /// </summary>
        static Browser LoggedIn(string password = "admin123")
        {
            var browser = new Browser();
            browser.Get("/login.aspx");
            browser.Post("LoginButton", ("PasswordTextBox", password));
            return browser;
        }

        /// <summary>
        /// Cuts the menu list out of a page, ending at the first inner list that closes inside an
        /// outer item, and removes the whitespace between tags. Sibling entries can then be matched
        /// as one run of adjacent li elements. A page without the menu yields an empty string.
        /// </summary>
        static string Menu(string html)
        {
            return Regex.Replace(Regex.Match(html, "<ul class=\"easymenu\">.*?</ul>\\s*</li>\\s*</ul>", RegexOptions.Singleline).Value, ">\\s+<", "><");
        }

        [Fact]
        public void LoginOpensAdminOnlyWithThePassword()
        {
            var browser = new Browser();
            browser.Get("/admin.aspx");
            // Without a login, the admin page sends the visitor to the home page.
            Assert.Equal("/default.aspx", browser.Url.AbsolutePath);
            browser.Get("/login.aspx");
            Assert.Contains("Login Error, try again!", browser.Post("LoginButton", ("LoginNameTextBox", "admin"), ("PasswordTextBox", "wrong")));
            Assert.Equal("/admin.aspx", LoggedIn().Url.AbsolutePath);
            // Pass holds a salted hash, so the plain password must not appear in it.
            Assert.DoesNotContain("admin123", Site.Sql("SELECT Pass FROM Pass"));
        }

        [Fact]
        public void MenuEntriesAreAddedMovedAndDeleted()
        {
            var browser = LoggedIn();
            browser.Post("MenuLinkButton");
            // A new child of the entry with value 1 is placed after that entry's existing
            // children, here after Headphones.
            browser.Post("CreateButton", ("NameDropDownList", "1"), ("CategotyTextBox", "Cameras"), ("UrlTextBox", "/ke~Cameras~ca~403000.aspx"));
            Assert.Contains("<li><a href='/ke~Headphones~ca~402000.aspx'>Headphones</a></li><li><a href='/ke~Cameras~ca~403000.aspx'>Cameras</a></li>", Menu(browser.Get("/")));

            // Each step reloads admin.aspx and opens the menu view again, because Get("/")
            // replaced the form that Post works from.
            browser.Get("/admin.aspx");
            browser.Post("MenuLinkButton");
            // Choosing the parent posts back and fills SubCatDropDownList with its children. The
            // new entry's id is read from that list, since it only exists once created.
            browser.Post("NameDropDownList", ("NameDropDownList", "1"));
            var cameras = Regex.Match(browser.Html, "<option value=\"(\\d+)\">Cameras</option>").Groups[1].Value;
            // UPButton swaps Cameras with the sibling before it. DownButton below swaps it back.
            browser.Post("UPButton", ("SubCatDropDownList", cameras));
            Assert.Contains("<li><a href='/ke~Cameras~ca~403000.aspx'>Cameras</a></li><li><a href='/ke~Headphones~ca~402000.aspx'>Headphones</a></li>", Menu(browser.Get("/")));
            browser.Get("/admin.aspx");
            browser.Post("MenuLinkButton");
            browser.Post("NameDropDownList", ("NameDropDownList", "1"));
            cameras = Regex.Match(browser.Html, "<option value=\"(\\d+)\">Cameras</option>").Groups[1].Value;
            browser.Post("DownButton", ("SubCatDropDownList", cameras));
            Assert.Contains("<li><a href='/ke~Headphones~ca~402000.aspx'>Headphones</a></li><li><a href='/ke~Cameras~ca~403000.aspx'>Cameras</a></li>", Menu(browser.Get("/")));

            browser.Get("/admin.aspx");
            browser.Post("MenuLinkButton");
            // Parent value 0 makes a top-level entry, which the menu renders with its children in
            // a nested ul.
            browser.Post("CreateButton", ("NameDropDownList", "0"), ("CategotyTextBox", "Deals"), ("UrlTextBox", "/ke~deals.aspx"));
            var deals = Regex.Match(browser.Html, "<option value=\"(\\d+)\">Deals</option>").Groups[1].Value;
            browser.Post("CreateButton", ("NameDropDownList", deals), ("CategotyTextBox", "Daily deal"), ("UrlTextBox", "/ke~daily.aspx"));
            Assert.Contains("<li><a href='/ke~deals.aspx'>Deals</a><ul><li><a href='/ke~daily.aspx'>Daily deal</a></li></ul></li>", Menu(browser.Get("/")));
            browser.Get("/admin.aspx");
            browser.Post("MenuLinkButton");
            browser.Post("DeleteButton", ("NameDropDownList", deals));
            // Deleting a parent also removes its child. SQLite's LIKE ignores case for ASCII
            // letters, so the pattern catches both names.
            Assert.Equal("", Site.Sql("SELECT InnerHtml FROM Menu WHERE InnerHtml LIKE '%deal%'"));
            Assert.DoesNotContain("Deals", Menu(browser.Get("/")));
            browser.Get("/admin.aspx");
            browser.Post("MenuLinkButton");
            // Deleting with 0 chosen leaves the existing entries in place.
            browser.Post("DeleteButton", ("NameDropDownList", "0"));
            Assert.Contains(">Electronics</a>", Menu(browser.Get("/")));

            // The menu is copied aside and emptied to check how the first entry goes into an empty
            // table. The finally block restores it even when the assertion fails, since later
            // tests read the seeded menu.
            Site.Sql("CREATE TABLE MenuSaved AS SELECT * FROM Menu; DELETE FROM Menu");
            try
            {
                browser.Get("/admin.aspx");
                browser.Post("MenuLinkButton");
                browser.Post("CreateButton", ("NameDropDownList", "0"), ("CategotyTextBox", "First"), ("UrlTextBox", "/ke~first.aspx"));
                // sqlite3 prints the columns joined by '|'. The only row begins with 1 when the
                // table was empty.
                Assert.Equal("1|0|First|/ke~first.aspx", Site.Sql("SELECT * FROM Menu"));
            }
            finally
            {
                Site.Sql("DELETE FROM Menu; INSERT INTO Menu SELECT * FROM MenuSaved; DROP TABLE MenuSaved");
            }

            browser.Get("/admin.aspx");
            browser.Post("MenuLinkButton");
            // The chosen style folder becomes the menu control's stylesheet link on every page.
            // Blue is set back afterwards because LayoutTests expects the blue stylesheet.
            Assert.Contains(">green<", browser.Post("MenuTypeSetButton", ("MenuTypeDropDownList", "green")));
            Assert.Contains("/Controls/Menu/styles/green/style.css", browser.Get("/"));
            browser.Get("/admin.aspx");
            browser.Post("MenuLinkButton");
            browser.Post("MenuTypeSetButton", ("MenuTypeDropDownList", "blue"));
        }

        [Fact]
        public void MetaTagsAreLoadedAndSaved()
        {
            var browser = LoggedIn();
            var html = browser.Post("MetaTagButton");
            // These are the seeded templates, which the end of the test saves again.
            Assert.Contains("value=\"%sitename% - compare prices\"", html);
            Assert.Contains("value=\"%keyword% offers at %sitename%\"", html);
            browser.Post("SubmitTagButton", ("TitleDefaultBox", "Home of %sitename%"), ("TitleProdcutsBox", "Find %keyword%"), ("TitleOffersBox", "Buy %keyword%"), ("DescOffersBox", "Offers: %description%"));
            // %sitename% becomes the host name, and %keyword% becomes the search word from the URL
            // in lower case.
            Assert.Matches("<title>\\s*Home of localhost\\s*</title>", browser.Get("/defaultold.aspx"));
            Assert.Matches("<title>\\s*Find tv\\s*</title>", browser.Get("/ke~tv.aspx"));
            html = browser.Get("/ke~Bose-over-ear-headphones~pr~1026~ca~402000~of~1.aspx");
            // On a product page, the keyword is the product name from the URL with hyphens as
            // spaces, and %description% is the product's description.
            Assert.Matches("<title>\\s*Buy bose over ear headphones\\s*</title>", html);
            Assert.Contains("<meta name=\"description\" content=\"Offers: Wireless over-ear headphones\" />", html);
            browser.Get("/admin.aspx");
            browser.Post("MetaTagButton");
            // The seeded templates are stored again, since SearchTests and LayoutTests assert on
            // the titles and descriptions they give.
            browser.Post("SubmitTagButton", ("TitleDefaultBox", "%sitename% - compare prices"), ("TitleProdcutsBox", "%keyword% - compare prices at %sitename%"), ("TitleOffersBox", "%keyword% offers at %sitename%"), ("DescOffersBox", "%description% - offers at %sitename%"));
        }

        [Fact]
        public void ThemeColoursAreLoadedAndSaved()
        {
            var browser = LoggedIn();
            Assert.Contains("value=\"#F0F4FA\"", browser.Post("ThemeButton"));
            // Each colour shows on a different page: the page background on the home page, the
            // products header on a search list, and the subcategory body on the site index.
            browser.Post("ThemeSubmitButton", ("PageBackTextBox", "#ABCDEF"), ("ProductsHeaderTextBox", "#123456"), ("SubCatBodyTextBox", "#654321"));
            Assert.Contains("style=\"background-color:#ABCDEF;\"", browser.Get("/"));
            Assert.Contains("BodyHeaderPanel\" style=\"background-color:#123456;\"", browser.Get("/ke~tv.aspx"));
            Assert.Contains("SubCategoriesPanel\" style=\"background-color:#654321;\"", browser.Get("/siteindex.aspx"));
            browser.Get("/admin.aspx");
            Assert.Contains("value=\"#ABCDEF\"", browser.Post("ThemeButton"));
            // The seeded colours are put back for the other tests.
            browser.Post("ThemeSubmitButton", ("PageBackTextBox", "#F0F4FA"), ("ProductsHeaderTextBox", "#3A5F9E"), ("SubCatBodyTextBox", "#FFFFFF"));
        }

        [Fact]
        public void MailSettingsAreSavedAndUsedByTheContactForm()
        {
            var browser = LoggedIn();
            Assert.Contains("value=\"owner@localhost\"", browser.Post("MailButton"));
            // The To setting decides where contact form mail goes, which the SMTP log below shows.
            browser.Post("MailSubmitButton", ("FromTextBox", "shop@localhost"), ("ToTextBox", "sales@localhost"));
            browser.Get("/admin.aspx");
            Assert.Contains("value=\"sales@localhost\"", browser.Post("MailButton"));
            browser.Get("/contactus.aspx");
            Assert.Contains("Your email has been submitted", browser.Post("ContactFormButton", ("SubjectText", "Mail settings"), ("RemarksTextBox", "to sales")));
            Assert.Matches("To: sales@localhost(.|\\n)*Subject: Mail settings", Site.SmtpLog());
            browser.Get("/admin.aspx");
            browser.Post("MailButton");
            // The seeded values are restored; the contact form test expects the restored From
            // address in its failure message.
            browser.Post("MailSubmitButton", ("FromTextBox", "site@localhost"), ("ToTextBox", "owner@localhost"));
        }

        [Fact]
        public void PasswordIsChangedOnlyWithTheCurrentOneAndMatchingNewOnes()
        {
            var browser = LoggedIn();
            browser.Post("PasswordButton");
            Assert.Contains("Current password is wrong!", browser.Post("PasswordSubmitButton", ("CurrentPasswordTextBox", "nope"), ("NewPasswordTextBox", "a"), ("New2PasswordTextBox", "a")));
            Assert.Contains("New passwords mismatch!", browser.Post("PasswordSubmitButton", ("CurrentPasswordTextBox", "admin123"), ("NewPasswordTextBox", "a"), ("New2PasswordTextBox", "b")));
            Assert.Contains("Password updated!", browser.Post("PasswordSubmitButton", ("CurrentPasswordTextBox", "admin123"), ("NewPasswordTextBox", "s3cret"), ("New2PasswordTextBox", "s3cret")));
            // After the change, the old password no longer logs in, so the browser stays on the
            // login page.
            Assert.Equal("/login.aspx", LoggedIn().Url.AbsolutePath);
            Assert.DoesNotContain("s3cret", Site.Sql("SELECT Pass FROM Pass"));
            browser = LoggedIn("s3cret");
            Assert.Equal("/admin.aspx", browser.Url.AbsolutePath);
            browser.Post("PasswordButton");
            // admin123 is restored because LoggedIn uses it by default.
            browser.Post("PasswordSubmitButton", ("CurrentPasswordTextBox", "s3cret"), ("NewPasswordTextBox", "admin123"), ("New2PasswordTextBox", "admin123"));
        }

        [Fact]
        public void GoogleViewShowsAnalyticsAndSitemapAndLogoutEndsTheLogin()
        {
            var browser = LoggedIn();
            Assert.Contains("The front page shows the top categories", browser.Post("FrontPageButton"));
            var html = browser.Post("GoogleButton");
            // The analytics snippet is shown HTML-encoded, as text to copy rather than a script
            // that runs.
            Assert.Contains("&lt;script type=&quot;text/javascript&quot;&gt;", html);
            // The sitemap link is built from the host the request came to.
            Assert.Contains("<a id=\"ctl00_Body_SitemapLink\" href=\"http://localhost/sitemap.ashx\">http://localhost/sitemap.ashx</a>", html);
            browser.Post("LogoutButton");
            Assert.Equal("/default.aspx", browser.Url.AbsolutePath);
            // After logout the admin page redirects again, so the login ended with it.
            browser.Get("/admin.aspx");
            Assert.Equal("/default.aspx", browser.Url.AbsolutePath);
        }

        [Fact]
        public void ContactFormMailsTheMessageOrSaysWhereToWrite()
        {
            var browser = new Browser();
            browser.Get("/contactus.aspx");
            var html = browser.Post("ContactFormButton", ("FirstNameTextBox", "Ann"), ("LastNameTextBox", "Lee"), ("EmailTextBox", "ann@example.org"), ("PhoneTextBox", "555"), ("SubjectText", "Hello"), ("RemarksTextBox", "Nice site"));
            Assert.Contains("Your email has been submitted", html);
            // The mail body joins every form field in one line, read back from the SMTP log.
            Assert.Contains("Fist Name: Ann , LastName: Lee , Email: ann@example.org , Phone: 555 , Remarks: Nice site", Site.SmtpLog());
            // Pointing MailServer at another address makes sending fail, and the page then names
            // the From address to write to. The finally block sets it back so later sends work.
            Site.Sql("UPDATE Misc SET MailServer = '127.0.0.2'");
            try
            {
                browser.Get("/contactus.aspx");
                html = browser.Post("ContactFormButton", ("SubjectText", "Hello"));
                Assert.Contains("Sorry, there is a problem right now, please send your email to site@localhost", html);
            }
            finally
            {
                Site.Sql("UPDATE Misc SET MailServer = '127.0.0.1'");
            }
        }
    }
}
