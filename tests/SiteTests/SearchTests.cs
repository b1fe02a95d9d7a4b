/*
 * Runs keyword searches against the seeded catalogue and checks product counts, links, prices and
 * meta tags. It also checks how URL segments of the form marker~value, such as filters, price
 * range, sort and category, change the list. Pages are reached both through postbacks, which
 * redirect to the matching URL, and by getting those URLs directly.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace SiteTests
{
    [Collection("site")]
    public class SearchTests
    {
        /// <summary>
        /// Takes the first price of each "$low to $high" link, so the array holds each listed
        /// product's lowest price in page order. A page with no such links gives an empty array.
        /// </summary>
        static decimal[] LowestPrices(string html)
        {
            return Regex.Matches(html, "<strong><a href='[^']*'>\\$([0-9.]+) to ").Select(m => decimal.Parse(m.Groups[1].Value)).ToArray();
        }

        [Fact]
        public void FindShowsProductsOffersAdAndMetaTags()
        {
            var browser = new Browser();
            browser.Get("/");
            var html = browser.Post("FindButton", ("SearchTextBox", "tv"));
            // The search posts back and ends on the keyword's URL after a redirect.
            Assert.Equal("/ke~tv.aspx", browser.Url.AbsolutePath);
            Assert.Contains(">Tv:  24 Products<", html);
            Assert.Contains("<a href='http://localhost/ke~Sony-32-inch-LED-TV~pr~1001~ca~401000~of~1.aspx'>Sony 32 inch LED TV</a>", html);
            Assert.Contains("$334.75 to $345.25</a>", html);
            Assert.Contains("Advertise here", html);
            Assert.Matches("<title>\\s*tv - compare prices at localhost\\s*</title>", html);
            // The st~21 segment shows a later part of the list. Its offer entries link out through
            // a redirect address rather than to a compare page.
            html = browser.Get("/ke~tv~st~21.aspx");
            Assert.Contains("<a href='http://127.0.0.1:8081/rd?offerId=1022-0' target='_blank'>Sony TV wall mount kit</a>", html);
            Assert.Contains("No product found with the keyword string: xyzzy", browser.Get("/ke~xyzzy.aspx"));
        }

        [Fact]
        public void AttributeAndPriceFiltersNarrowTheList()
        {
            var browser = new Browser();
            var html = browser.Get("/ke~tv.aspx");
            // With no filter applied, Remove Filters is rendered without a link.
            Assert.Contains("<a class=\"aspNetDisabled\">Remove Filters</a>", html);
            // The filter link's URL is read from the page instead of being written into the test.
            var link = Regex.Match(html, "<a href=\"([^\"]*)\">Sony</a>").Groups[1].Value;
            html = browser.Get(link);
            Assert.Contains(">Tv:  6 Products<", html);
            Assert.Contains(">Filters: Sony<", html);
            Assert.Contains("<a href=\"http://localhost/ke~tv.aspx\">Remove Filters</a>", html);
            // Only the list panel is searched, so names elsewhere on the page don't count.
            Assert.DoesNotContain("Samsung", Regex.Match(html, "BodyPanel.*?</div>", RegexOptions.Singleline).Value);
            html = browser.Get("/ke~tv~mi~300~ma~400.aspx");
            Assert.Contains(">Tv:  5 Products<", html);
            // Every lowest price on the filtered page lies between the mi and ma bounds.
            Assert.All(LowestPrices(html), price => Assert.InRange(price, 300m, 400m));
            Assert.Contains(">Tv:  3 Products<", browser.Get("/ke~tv~me~m4.aspx"));
            Assert.Contains(">Sony:  1 Products<", browser.Get("/ke~sony~ca~403000.aspx"));
        }

        [Fact]
        public void SortListsByPrice()
        {
            var browser = new Browser();
            browser.Get("/ke~headphones.aspx");
            // Changing the sort list posts back, and the site redirects to a URL carrying the so~
            // marker.
            var html = browser.Post("SortDropDownList", ("SortDropDownList", "price_asc"));
            Assert.StartsWith("/ke~headphones~so~price_asc", browser.Url.AbsolutePath);
            var prices = LowestPrices(html);
            Assert.Equal(5, prices.Length);
            // Assert.Equal compares the sequences item by item, so this checks ascending order;
            // the next check does the same for descending.
            Assert.Equal(prices.OrderBy(p => p), prices);
            html = browser.Post("SortDropDownList", ("SortDropDownList", "price_desc"));
            prices = LowestPrices(html);
            Assert.Equal(prices.OrderByDescending(p => p), prices);
            Assert.Contains("<option selected=\"selected\" value=\"price_desc\">", html);
        }

        [Fact]
        public void PagingMovesToTheLastPageAndBack()
        {
            var browser = new Browser();
            var html = browser.Get("/ke~tv.aspx");
            Assert.Contains("Page&nbsp;&nbsp;1&nbsp;&nbsp;of&nbsp;&nbsp;2", html);
            // The Next and First links are found by their pagination images; 24 products fill two
            // pages.
            html = browser.Get(Regex.Match(html, "<a href='([^']*)'><img src=images/Pagination/paginationNext.gif>").Groups[1].Value);
            Assert.Contains("Page&nbsp;&nbsp;2&nbsp;&nbsp;of&nbsp;&nbsp;2", html);
            Assert.Contains("Vizio TV wall mount kit", html);
            Assert.DoesNotContain("Sony 32 inch LED TV", html);
            html = browser.Get(Regex.Match(html, "<a href='([^']*)'><img src=images/Pagination/paginationFirst.gif>").Groups[1].Value);
            Assert.Contains("Page&nbsp;&nbsp;1&nbsp;&nbsp;of&nbsp;&nbsp;2", html);
            Assert.Contains("Sony 32 inch LED TV", html);
        }

        [Fact]
        public void CompareShowsProductAndItsOffers()
        {
            var browser = new Browser();
            var html = browser.Get("/ke~tv.aspx");
            html = browser.Get(Regex.Match(html, "<a href='([^']*)'>Sony 32 inch LED TV</a>").Groups[1].Value);
            Assert.Contains("<h3><strong>Sony 32 inch LED TV</h3>", html);
            Assert.Contains("Manufacturer: Sony<br />Prices from $334.75 to $345.25", html);
            // The cheaper offer's price carries asterisks and "(cheapest)", while the other
            // offer's price below is plain.
            Assert.Matches("Shop Corner</a></strong></td><td[^>]*>In Stock</td><td[^>]*>New</td><td[^>]*>\\$9.99</td><td[^>]*><strong><a[^>]*>\\*\\*\\$334.75\\*\\*\\(cheapest\\)</a>", html);
            Assert.Matches("Best Deals</a></strong></td><td[^>]*>In Stock</td><td[^>]*>New</td><td[^>]*>\\$0.00</td><td[^>]*><strong><a[^>]*>\\$345.25</a>", html);
            Assert.Matches("<title>\\s*sony 32 inch led tv offers at localhost\\s*</title>", html);
            Assert.Contains("<meta name=\"description\" content=\"32 inch HD LED television - offers at localhost\" />", html);
        }

        [Fact]
        public void SearchForAWordSpelledLikeAMarker()
        {
            var browser = new Browser();
            browser.Get("/");
            // "so" and "me" are also URL markers, yet typed as keywords they must be searched as
            // words.
            var html = browser.Post("FindButton", ("SearchTextBox", "so"));
            Assert.Contains(">So:  14 Products<", html);
            Assert.Contains(">Grey fabric sofa</a>", html);
            Assert.Contains(">Me:  3 Products<", browser.Get("/ke~me.aspx"));
            // A bare trailing so with no value leaves the tv search unchanged.
            Assert.Contains(">Tv:  24 Products<", browser.Get("/ke~tv~so.aspx"));
        }
    }
}
