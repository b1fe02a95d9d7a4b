/*
 * Rewrites incoming request paths before page handling. A path with tilde-separated marker/value
 * pairs, such as "/ke~tv~mi~10.aspx", becomes a query string on main.aspx. One such as
 * "/cat~tv~cid~5.aspx" becomes a query string on siteindex.aspx. A bare siteindex.aspx request
 * gets a fixed category, and any other path is rewritten to its lower-cased form. The other
 * application and session handlers are empty.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using System.Web.Routing;

namespace ShopzillaAPI
{
    public class Global : System.Web.HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {

        }

        protected void Session_Start(object sender, EventArgs e)
        {

        }

        protected void Application_BeginRequest(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;
            // Lower-casing makes the marker checks below match whatever case the URL used, but
            // every value passed on is lower-cased too.
            string path = context.Request.Path.ToLower();

            string Keyword, Product, Category, Brand, Merchant,Minprice,Maxprice, Offers, Sort, Start, Results,AttrFilter;
            string CategoryName, CategoryID;

            //For Product base listing
            if (path.Contains("/ke~"))
            {
                string query = "main.aspx";
                // The greedy group runs from the first "/ke" to the last ".aspx", so
                // "/shop/ke~tv~mi~10.aspx" captures "~tv~mi~10".
                string pattern = @"/ke(.*)\.aspx";

                Regex r = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
                MatchCollection matches = r.Matches(path);

                string target = matches[0].Groups[1].ToString();

                // The pattern consumed "ke" outside the group, so it is put back to make "ke" the
                // first marker after the split.
                target = "ke" + target;
                // After splitting, a marker is followed by its value: "ke~tv~mi~10" gives ke, tv,
                // mi, 10. Markers stand in the even slots only, each with the value after it.
                string[] keyval = target.Split('~');
                // Requiring i + 1 to be in range drops a trailing marker that has no value after
                // it.
                for (int i = 0; i + 1 < keyval.Count(); i += 2)
                {
                    if (keyval[i].Trim() == "ke")
                    {
                        Keyword = keyval[i + 1];
                        // Only the keyword opens the query with "?", and every other marker
                        // appends "&". This relies on "ke" always being first, which the restored
                        // prefix ensures: "ke~tv~mi~10" gives "main.aspx?keyword=tv&MinPrice=10".
                        query = query + "?keyword=" + Keyword;
                    }
                    if (keyval[i] == "pr")
                    {
                        Product = keyval[i + 1];
                        query = query + "&Product=" + Product;
                    }
                    if (keyval[i] == "ca")
                    {
                        Category = keyval[i + 1];
                        query = query + "&Category=" + Category;
                    }
                    if (keyval[i] == "br")
                    {
                        Brand = keyval[i + 1];
                        query = query + "&Brand=" + Brand;
                    }
                    if (keyval[i] == "me")
                    {
                        Merchant = keyval[i + 1];
                        query = query + "&Merchant=" + Merchant;
                    }
                    if (keyval[i] == "mi")
                    {
                        Minprice = keyval[i + 1];
                        query = query + "&MinPrice=" + Minprice;
                    }
                    if (keyval[i] == "ma")
                    {
                        Maxprice = keyval[i + 1];
                        query = query + "&Maxprice=" + Maxprice;
                    }
                    if (keyval[i] == "of")
                    {
                        Offers = keyval[i + 1];
                        // Only the exact value "1" yields true; any other value, empty included,
                        // yields false.
                        if (Offers == "1")
                            query = query + "&Offers=true";
                        else
                            query = query + "&Offers=false";

                    }
                    if (keyval[i] == "so")
                    {
                        Sort = keyval[i + 1];
                        query = query + "&Sort=" + Sort;
                    }
                    if (keyval[i] == "st")
                    {
                        Start = keyval[i + 1];
                        query = query + "&Start=" + Start;
                    }
                    if (keyval[i] == "re")
                    {
                        Results = keyval[i + 1];
                        query = query + "&Results=" + Results;
                    }
                    if (keyval[i] == "at")
                    {
                        AttrFilter = keyval[i + 1];
                        // Dashes become colons and underscores semicolons, so "color-red_size-l"
                        // is sent as "color:red;size:l".
                        AttrFilter =AttrFilter.Replace('-',':');
                        AttrFilter = AttrFilter.Replace('_', ';');

                        query = query + "&AttrFilter=" + AttrFilter;
                    }
                }
                // The request is served by the rewritten page and query while the client's URL
                // stays as it was.
                context.RewritePath(query);
            }
            //For category listing
            else if (path.Contains("/cat~"))
            {
                string query = "siteindex.aspx";
                string pattern = @"/cat(.*)\.aspx";

                Regex r = new Regex(pattern,RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
                MatchCollection matches = r.Matches(path);

                string target = matches[0].Groups[1].ToString();

                // As above, the "cat" consumed by the pattern is restored so that it is the first
                // marker and opens the query with "?".
                target = "cat" + target;
                string[] keyval = target.Split('~');
                for (int i = 0; i + 1 < keyval.Count(); i += 2)
                {
                    if(keyval[i].Trim() == "cat")
                    {
                        CategoryName= keyval[i + 1];
                        query = query + "?CategoryName=" + CategoryName;
                    }
                    if (keyval[i] == "cid")
                    {
                        CategoryID = keyval[i + 1];
                        // "cat~tv~cid~5" gives "siteindex.aspx?CategoryName=tv&CategoryID=5"; a
                        // missing "cid" pair leaves only the name.
                        query = query + "&CategoryID=" + CategoryID;
                    }
                }
                context.RewritePath(query);
            }
            else if (path.Contains("/siteindex.aspx"))
            {
               // A plain siteindex.aspx request carries no markers, so it is given a fixed
               // category name and ID.
               string query = "siteindex.aspx?CategoryName=Appliances&CategoryID=18000000";
                context.RewritePath(query);
            }
            else
            {
            // Requests matching neither pattern go on under their lower-cased path.
            context.RewritePath(path);
        }
        }


        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {

        }

        protected void Application_Error(object sender, EventArgs e)
        {

        }

        protected void Session_End(object sender, EventArgs e)
        {

        }

        protected void Application_End(object sender, EventArgs e)
        {

        }

       
    }
}
