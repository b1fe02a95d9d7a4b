/*
 * Checks what the shared layout renders for an anonymous visitor: theme colours, top category
 * links, and the database menu with its stylesheet. It also covers the paged brand strip, the
 * category index pages, and the titles and meta tags of plain pages. Each test starts a new
 * Browser, so no login or earlier postback state carries over.
 */
using Xunit;

namespace SiteTests
{
    [Collection("site")]
    public class LayoutTests
    {
        [Fact]
        public void HomePageShowsThemeCategoriesMenuAndBrands()
        {
            var html = new Browser().Get("/");
            // The colour is read from Theme, so the check holds whatever value the table has.
            Assert.Contains("style=\"background-color:" + Site.Sql("SELECT PageBackColour FROM Theme") + ";\"", html);
            Assert.Contains(">Home &amp; Garden</a>", html);
            Assert.Contains("<a href='/ke~Washers-Dryers~ca~18020000.aspx'>Washers &amp; Dryers</a>", html);
            Assert.Contains("<a href='/ke~Lighting~ca~12020000.aspx'>Lighting</a>", html);
            Assert.Matches("<a href='/cat~Electronics~cid~400000.aspx'>Electronics</a>\\s*<ul>\\s*<li><a href='/ke~Televisions~ca~401000.aspx'>Televisions</a>", html);
            // AdminTests sets the menu style back to blue after trying another one.
            Assert.Contains("href=\"/Controls/Menu/styles/blue/style.css\"", html);
            // The first page of the brand strip shows one brand and not another that belongs to a
            // later page.
            Assert.Contains("images/brands/audiotechnica.gif", html);
            Assert.DoesNotContain("images/brands/whirlpool.gif", html);
        }

        [Fact]
        public void BrandsStripMovesOnAndBack()
        {
            var browser = new Browser();
            browser.Get("/default.aspx");
            // NextButton posts back and moves the strip one page on. The brand link sits
            // HTML-encoded inside an attribute, hence the &quot; around it.
            var html = browser.Post("NextButton");
            Assert.Contains("images/brands/whirlpool.gif", html);
            Assert.Contains("&quot;/ke~whirlpool.aspx&quot;", html);
            Assert.DoesNotContain("images/brands/audiotechnica.gif", html);
            html = browser.Post("PreviousButton");
            Assert.Contains("images/brands/audiotechnica.gif", html);
            Assert.DoesNotContain("images/brands/whirlpool.gif", html);
        }

        [Fact]
        public void CategoryIndexShowsTopCategoriesAndTheChosenOnesSubcategories()
        {
            var html = new Browser().Get("/cat~Electronics~cid~400000.aspx");
            Assert.Contains("TopCategoriesHeaderPanel\" style=\"background-color:#3A5F9E;\"", html);
            Assert.Contains("SubCategoriesLabel\" style=\"font-weight:bold;\">Electronics</span>", html);
            Assert.Contains("href=\"cat~Home-Garden~cid~12000000.aspx\"", html);
            Assert.Contains("<a href='/ke~Cameras~ca~403000.aspx'>Cameras</a>", html);
            Assert.DoesNotContain("Microwaves</a></strong>", html);
            html = new Browser().Get("/siteindex.aspx");
            Assert.Contains("<a href='/ke~Microwaves~ca~18030000.aspx'>Microwaves</a>", html);
            // The page title is the category name taken from the URL.
            Assert.Matches("<title>\\s*cat\\s*</title>", new Browser().Get("/cat~cat~cid~18000000.aspx"));
        }

        [Fact]
        public void PlainPagesOpenInTheLayout()
        {
            foreach (var page in new[] { "aboutus", "terms", "categories" })
                Assert.Contains("id=\"ctl00_Header1_SearchTextBox\"", new Browser().Get("/" + page + ".aspx"));
            var html = new Browser().Get("/defaultold.aspx");
            Assert.Contains("<div class=\"cover\">", html);
            // The title comes from the seeded default template, with %sitename% replaced by the
            // host name.
            Assert.Matches("<title>\\s*localhost - compare prices\\s*</title>", html);
            Assert.Contains("<meta name=\"keywords\" content=\"compare prices, online shopping\" />", html);
        }
    }
}
