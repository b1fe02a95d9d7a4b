/*
 * Fetches the generated sitemap through Browser and checks that it is XML, that it lists the site
 * root plus specific category and subcategory URLs, and that it has exactly twelve url entries.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace SiteTests
{
    /// <summary>
    /// xUnit runs tests in the same named collection one after another, never in parallel with each
    /// other.
    /// </summary>
    [Collection("site")]
    public class SitemapTests
    {
        [Fact]
        public void SitemapListsHomeTopCategoriesAndTheirSubcategories()
        {
            var xml = new Browser().Get("/sitemap.ashx");
            Assert.StartsWith("<?xml", xml);
            Assert.Contains("<loc>http://localhost</loc>", xml);
            // Top categories use the cat~name~cid~ URL form; subcategories below use ke~name~ca~.
            Assert.Contains("<loc>http://localhost/cat~Appliances~cid~18000000.aspx</loc>", xml);
            Assert.Contains("<loc>http://localhost/cat~Home-Garden~cid~12000000.aspx</loc>", xml);
            Assert.Contains("<loc>http://localhost/ke~Washers-Dryers~ca~18020000.aspx</loc>", xml);
            Assert.Contains("<loc>http://localhost/ke~Televisions~ca~401000.aspx</loc>", xml);
            // The total of twelve is written as 1 + 3 + 8, and each opening url tag is counted
            // once.
            Assert.Equal(1 + 3 + 8, Regex.Matches(xml, "<url>").Count);
        }
    }
}
