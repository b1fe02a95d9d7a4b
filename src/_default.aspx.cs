/*
 * Builds the home page. It sets fixed title and meta tags, loads the top categories from the
 * TopCategories table, and for each one adds a bold link panel followed by an HTML table of that
 * category's sub-categories, fetched live from the Shopzilla taxonomy service. ShowSubCategories
 * does the fetch and returns the table markup, which Page_Load injects as raw inner HTML. Both
 * kinds of link turn category names into URL slugs with the same chain of replacements, giving
 * paths of the form cat~slug~cid~id.aspx and ke~slug~ca~id.aspx.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.XPath;
using System.Data.OleDb;
using ShopzillaAPI.classes;



namespace ShopzillaAPI
{
    public partial class _default1 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Query-string values are copied into session on every load; when the parameters are
            // absent, the session entries become null.
            HttpContext.Current.Session["CategoryID"] = Request.QueryString["CategoryID"];
            HttpContext.Current.Session["CategoryName"] = Request.QueryString["CategoryName"];



            string CondatoryTitle = string.Empty;
            string ConditoryDesc = string.Empty;
            string ConditoryKeywords = string.Empty;

            CondatoryTitle = string.Empty;
            ConditoryDesc = string.Empty;
            ConditoryKeywords = string.Empty;


            // Title, description and keywords depend only on the configured site name, not on any
            // category.
            CondatoryTitle = GlobalDef.WebSiteName + " offers the best prices and deals ";
            ConditoryDesc = GlobalDef.WebSiteName + " provides a free online price comparison and make it easy for all shoppers";
            ConditoryKeywords = "Online shopping, compare prices, buy cheap, best offers";

            Page.Title = CondatoryTitle;
            Page.MetaDescription = ConditoryDesc;
            Page.MetaKeywords = ConditoryKeywords;

            ConnectionStringSettings Connection = ConfigurationManager.ConnectionStrings["APIDB"];
            // Rows come back in Name order, and the loop reads the name from cell 1 and the id
            // from cell 2, so it depends on the column order of TopCategories.
            System.Web.UI.WebControls.SqlDataSource sds = new System.Web.UI.WebControls.SqlDataSource(Connection.ProviderName, Connection.ConnectionString, "SELECT * FROM [TopCategories] ORDER BY [Name]");

            System.Web.UI.WebControls.GridView dv = new System.Web.UI.WebControls.GridView();
            dv.DataSource = sds;
            dv.DataBind();

            System.Web.UI.WebControls.GridView dvMain = new System.Web.UI.WebControls.GridView();
            dvMain.DataSource = sds;
            dvMain.DataBind();

            int i = 0;

            for (i = 0; i < dvMain.Rows.Count; i++)
            {
                Panel CategoriesPanel = new Panel();
                HyperLink CategoryHyperLink = new HyperLink();
                CategoryHyperLink.Text = dvMain.Rows[i].Cells[1].Text;
                string MainCategory = CategoryHyperLink.Text;
                // Slug example: the cell text "Home &amp; Garden" becomes "Home-&amp;-Garden"
                // after the space pass, "Home--Garden" once "&amp;" is dropped, and "Home-Garden"
                // after the "--" pass. The entity removals must run before the bare "&" and "#"
                // replacements, or they would no longer match.
                MainCategory = MainCategory.Replace(" ", "-");
                MainCategory = MainCategory.Replace("&amp;", "");
                MainCategory = MainCategory.Replace("'", "-");
                MainCategory = MainCategory.Replace("/", "-");
                MainCategory = MainCategory.Replace("\"", "-");
                MainCategory = MainCategory.Replace("&#39;", "");
                MainCategory = MainCategory.Replace("#39;", "");

                MainCategory = MainCategory.Replace("&", "-");

                MainCategory = MainCategory.Replace("|", "-");
                MainCategory = MainCategory.Replace(";", "-");
                MainCategory = MainCategory.Replace("#", "-");
                MainCategory = MainCategory.Replace("+", "-");
                MainCategory = MainCategory.Replace(":", "-");
                MainCategory = MainCategory.Replace(".", "-");
                MainCategory = MainCategory.Replace(",", "-");
                // Each dash pass runs once, so runs of dashes shrink but are not always reduced to
                // one; a run of five dashes still ends as two.
                MainCategory = MainCategory.Replace("---", "-");
                MainCategory = MainCategory.Replace("--", "-");

                CategoryHyperLink.NavigateUrl = "cat~" + MainCategory + "~cid~" + dvMain.Rows[i].Cells[2].Text + ".aspx";

                CategoryHyperLink.Style.Add("Font-Bold", "True");
                CategoryHyperLink.Style.Add("font-size", "large");
                CategoriesPanel.Controls.Add(CategoryHyperLink);

                CategoriesPanel.BorderStyle = BorderStyle.Groove;
                CategoriesPanel.BorderWidth = 1;
                CategoriesPlaceHolder.Controls.Add(CategoriesPanel);

                // A failure while fetching or parsing one category's sub-categories is swallowed,
                // so that category shows only its header panel and the loop moves on.
                try
                {
                    HtmlGenericControl SubCategories = new HtmlGenericControl();
                    SubCategories.InnerHtml = ShowSubCategories(dvMain.Rows[i].Cells[2].Text);
                    CategoriesPlaceHolder.Controls.Add(SubCategories);
                }
                catch
                {

                }


            }


        }

        /// <summary>
        /// Returns an HTML table of the sub-categories of one category id, read from the Shopzilla
        /// taxonomy URL built from GlobalDef settings. The result is raw markup, so names and ids
        /// are HTML-encoded where they are written into it.
        /// </summary>
        public static string ShowSubCategories(string category)
        {
            string SubCategories = string.Empty;

            string sourceURL = GlobalDef.ShopzillaCatalog + GlobalDef.ShopzillaTaxonomyCatalog + GlobalDef.ShopzillaAPIKey + "&publisherId=" + GlobalDef.ShopzillaPublisherID + "&categoryId=" + category+"&sort=name_asc";

            using XmlTextReader rdr = new XmlTextReader(sourceURL);
            rdr.DtdProcessing = DtdProcessing.Ignore;

            // start a new Table
            SubCategories = @"<table>";

            int col = 0;
            string WebSiteCategory = string.Empty;
            string NewCategory = string.Empty;
            string CategoryID = string.Empty;
            string ReadCategoryName = string.Empty;

            while (rdr.Read())
            {
                if (rdr.Name.ToString() == "Category")
                {
                    // Holds the id of the most recent Category element, so the name elements after
                    // it link to that id.
                    CategoryID = rdr.GetAttribute("id"); 
                }
                else if (rdr.Name.ToString() == "name")
                {
                    if (col == 0)
                    {
                        SubCategories += @"<tr>";
                    }
                    // ReadString takes the element's text and moves the reader on.
                    ReadCategoryName = rdr.ReadString();

                    NewCategory = ReadCategoryName;
                    NewCategory = NewCategory.Replace(" ", "-");
                    NewCategory = NewCategory.Replace("&amp;", "");
                    NewCategory = NewCategory.Replace("'", "-");
                    NewCategory = NewCategory.Replace("/", "-");
                    NewCategory = NewCategory.Replace("\"", "-");
                    NewCategory = NewCategory.Replace("&#39;", "");
                    NewCategory = NewCategory.Replace("#39;", "");

                    NewCategory = NewCategory.Replace("&", "-");

                    NewCategory = NewCategory.Replace("|", "-");
                    NewCategory = NewCategory.Replace(";", "-");
                    NewCategory = NewCategory.Replace("#", "-");
                    NewCategory = NewCategory.Replace("+", "-");
                    NewCategory = NewCategory.Replace(":", "-");
                    NewCategory = NewCategory.Replace(".", "-");
                    NewCategory = NewCategory.Replace(",", "-");
                    NewCategory = NewCategory.Replace("---", "-");
                    NewCategory = NewCategory.Replace("--", "-");

                    SubCategories += @"<td  width='250'><strong><a href='/ke~" + HttpUtility.HtmlAttributeEncode(NewCategory) + "~ca~" + HttpUtility.HtmlAttributeEncode(CategoryID) + ".aspx'>" + HttpUtility.HtmlEncode(ReadCategoryName) + "</a></strong></td>";

                    col++;


                    // After every fourth cell the row is closed and col is reset, so six names
                    // give one row of four and a second row of two.
                    if (col == 4)
                    {
                        SubCategories += @"</tr>";
                        col = 0;
                    }
                }

            }


            SubCategories += @"</table>";

            return SubCategories;
        }
    }
}
