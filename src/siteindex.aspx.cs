/*
 * Renders a category index page. Every row of TopCategories becomes a bordered link panel. The
 * subcategories of the category named in the query string are fetched from the Shopzilla taxonomy
 * service and shown as a four-column HTML table. Page_Load copies CategoryID and CategoryName from
 * the query string into session, colours four panels from the first Theme row, builds the links,
 * then calls ShowSubCategories with the session CategoryID. Both the top categories and the
 * subcategories turn their names into URL slugs with the same chain of replacements.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using System.Web.UI.WebControls.Expressions;
using System.Data.OleDb;


namespace ShopzillaAPI
{
    public partial class siteindex : System.Web.UI.Page
    {
        /// <summary>
        /// Runs in source order, and every step after the title depends on the session values set
        /// first.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            // Values are copied on every load, so a request without CategoryName stores null and
            // the title line below throws.
            HttpContext.Current.Session["CategoryID"] = Request.QueryString["CategoryID"];
            HttpContext.Current.Session["CategoryName"] = Request.QueryString["CategoryName"];

            // Add Title For The page
            this.Page.Title = HttpUtility.HtmlEncode(HttpContext.Current.Session["CategoryName"].ToString());


            // Get Themes Colors From Database
            // Call Database Handlers
            ConnectionStringSettings ConnSettings = ConfigurationManager.ConnectionStrings["APIDB"];

            // One data source and one grid are reused for four Theme columns. Each later step
            // swaps SelectCommand and rebinds, so Rows[0].Cells[0] holds the column just selected.
            SqlDataSource SectionDataSource = new SqlDataSource(ConnSettings.ProviderName, ConnSettings.ConnectionString, "SELECT [TopCatHeaderBackColour] FROM [Theme]");

            GridView SectionGridview = new GridView();

            SectionGridview.DataSource = SectionDataSource;
            SectionGridview.DataBind();

            String TopCategoriesHeaderBackColor = SectionGridview.Rows[0].Cells[0].Text;

            TopCategoriesHeaderPanel.Style.Add("background-color", TopCategoriesHeaderBackColor);



            SectionDataSource.SelectCommand = "SELECT [TopCatBodyBackColour] FROM [Theme]";
            SectionGridview.DataBind();
            String TopCategoriesBodyBackColor = SectionGridview.Rows[0].Cells[0].Text;

            TopCategoriesPabel.Style.Add("background-color", TopCategoriesBodyBackColor);




            SectionDataSource.SelectCommand = "SELECT [SubCatHeaderBackColour] FROM [Theme]";
            SectionGridview.DataBind();
            String SubCategoriesHeaderBackColor = SectionGridview.Rows[0].Cells[0].Text;

            SubCategoriesHeaderPanel.Style.Add("background-color", SubCategoriesHeaderBackColor);




            SectionDataSource.SelectCommand = "SELECT [SubCatBodyBackColour] FROM [Theme]";
            SectionGridview.DataBind();
            String SubCategoriesBodyBackColor = SectionGridview.Rows[0].Cells[0].Text;


            SubCategoriesPanel.Style.Add("background-color", SubCategoriesBodyBackColor);



            // Call Database Handlers
            SqlDataSource CategoriesDataSource = new SqlDataSource(ConnSettings.ProviderName, ConnSettings.ConnectionString, "SELECT * FROM [TopCategories] ORDER BY [Name]");


            //Create and assign the gridview
            GridView CategoriesGridview = new GridView();

            CategoriesGridview.DataSource = CategoriesDataSource;
            CategoriesGridview.DataBind();




            // In each TopCategories row, Cells[1] is the display name and Cells[2] the category
            // id, following the table's column order.
            int MyCounter = 0;
            for (MyCounter = 0; MyCounter <= CategoriesGridview.Rows.Count - 1; MyCounter++)
            {

                Panel MyPanel = new Panel();

                HyperLink MyHyperLink = new HyperLink();
                MyHyperLink.Text = CategoriesGridview.Rows[MyCounter].Cells[1].Text;


                string MyDirectoryLink = MyHyperLink.Text;

                // Grid cell text arrives HTML-encoded, hence the removal of &amp; and &#39;. 'Home
                // & Garden' arrives as 'Home &amp; Garden', becomes 'Home-&amp;-Garden', then
                // 'Home--Garden', and the last step leaves 'Home-Garden'.
                MyDirectoryLink = MyDirectoryLink.Replace(" ", "-");
                MyDirectoryLink = MyDirectoryLink.Replace("&amp;", "");
                MyDirectoryLink = MyDirectoryLink.Replace("'", "-");
                MyDirectoryLink = MyDirectoryLink.Replace("/", "-");
                MyDirectoryLink = MyDirectoryLink.Replace("\"", "-");
                MyDirectoryLink = MyDirectoryLink.Replace("&#39;", "");
                MyDirectoryLink = MyDirectoryLink.Replace("#39;", "");
                MyDirectoryLink = MyDirectoryLink.Replace("&", "-");
                MyDirectoryLink = MyDirectoryLink.Replace("|", "-");
                MyDirectoryLink = MyDirectoryLink.Replace(";", "-");
                MyDirectoryLink = MyDirectoryLink.Replace("#", "-");
                MyDirectoryLink = MyDirectoryLink.Replace("+", "-");
                MyDirectoryLink = MyDirectoryLink.Replace(":", "-");
                MyDirectoryLink = MyDirectoryLink.Replace(".", "-");
                MyDirectoryLink = MyDirectoryLink.Replace(",", "-");
                // Collapses runs of dashes, three first and then two. Longer runs can keep a
                // double dash: five dashes end as two.
                MyDirectoryLink = MyDirectoryLink.Replace("---", "-");
                MyDirectoryLink = MyDirectoryLink.Replace("--", "-");





                // Links are relative; for example, name 'Toys, Games' with id 12 gives
                // cat~Toys-Games~cid~12.aspx.
                MyHyperLink.NavigateUrl = "cat~" + MyDirectoryLink + "~cid~" + CategoriesGridview.Rows[MyCounter].Cells[2].Text + ".aspx";



                MyPanel.Controls.Add(MyHyperLink);
                MyPanel.BorderStyle = System.Web.UI.WebControls.BorderStyle.Groove;
                MyPanel.BorderWidth = 1;
                MyPanel.Style.Add("background-color", TopCategoriesBodyBackColor);



                //This For Setting Sitemap
                try
                {

                    // Puts the current category's name in the subcategory header. A missing
                    // session CategoryID throws inside the try, and the label keeps its default
                    // text.
                    if (HttpContext.Current.Session["CategoryID"].ToString() == CategoriesGridview.Rows[MyCounter].Cells[2].Text)
                    {
                        SubCategoriesLabel.Text = MyHyperLink.Text;
                    }
                }
                catch { }






                MainCategoriesPlaceHolder.Controls.Add(MyPanel);

            }




            //Populate Sub Categories
            try
            {

                // Any failure here, such as a missing CategoryID or an unreachable or malformed
                // feed, is swallowed and the placeholder stays empty.
                HtmlGenericControl MyGen = new HtmlGenericControl();

                //Set My Gen
                MyGen.InnerHtml = ShowSubCategories(HttpContext.Current.Session["CategoryID"].ToString());


                SubCategoriesPlaceHolder.Controls.Add(MyGen);


            }
            catch { }



        }




        /// <summary>
        /// Streams the taxonomy XML for one category and returns it as an HTML table string of
        /// links, four cells per row. It keeps no state between calls.
        /// </summary>
        public static string ShowSubCategories(string category)
        {

            string MyReturn = string.Empty;

            // Only the category id is escaped; the key and publisher id go in as configured. For
            // example, catalog base B and category 50 give B followed by
            // taxonomy?apiKey=KEY&publisherId=PUB&categoryId=50&sort=name_asc.
            string uri = ShopzillaAPI.classes.GlobalDef.ShopzillaCatalog + ShopzillaAPI.classes.GlobalDef.ShopzillaTaxonomyCatalog + ShopzillaAPI.classes.GlobalDef.ShopzillaAPIKey + "&publisherId=" + ShopzillaAPI.classes.GlobalDef.ShopzillaPublisherID + "&categoryId=" + Uri.EscapeDataString(category) + "&sort=name_asc";




            using XmlTextReader xmlReader = new XmlTextReader(uri);
            // DTDs in the response are skipped instead of processed.
            xmlReader.DtdProcessing = DtdProcessing.Ignore;

            MyReturn = "<table>";

            // Read XML node
            int MyCounterTdColumn = 0;

            string MySubCatDirLink = string.Empty;
            string MySubCatName = string.Empty;
            string MySubCatID = string.Empty;
            string MySubCatValCode = string.Empty;


            while (xmlReader.Read())
            {

                // Records the id of the latest Category element, which then labels every name
                // element read until the next Category.
                if (xmlReader.Name.ToString() == "Category")
                {
                    MySubCatID = xmlReader.GetAttribute("id");
                }


                // Each name element yields one table cell, and a new row opens whenever the column
                // counter is back at zero.
                if (xmlReader.Name.ToString() == "name")
                {
                    if (MyCounterTdColumn == 0)
                    {
                        MyReturn = MyReturn + "<tr>";
                    }


                    // ReadString returns decoded text, so '&' is a real ampersand here: 'Home &
                    // Garden' becomes 'Home-&-Garden', then 'Home---Garden', then 'Home-Garden'.
                    MySubCatName = xmlReader.ReadString();

                    MySubCatDirLink = MySubCatName;

                    MySubCatDirLink = MySubCatDirLink.Replace(" ", "-");
                    MySubCatDirLink = MySubCatDirLink.Replace("&amp;", "");
                    MySubCatDirLink = MySubCatDirLink.Replace("'", "-");
                    MySubCatDirLink = MySubCatDirLink.Replace("/", "-");
                    MySubCatDirLink = MySubCatDirLink.Replace("\"", "-");
                    MySubCatDirLink = MySubCatDirLink.Replace("&#39;", "");
                    MySubCatDirLink = MySubCatDirLink.Replace("#39;", "");
                    MySubCatDirLink = MySubCatDirLink.Replace("&", "-");
                    MySubCatDirLink = MySubCatDirLink.Replace("|", "-");
                    MySubCatDirLink = MySubCatDirLink.Replace(";", "-");
                    MySubCatDirLink = MySubCatDirLink.Replace("#", "-");
                    MySubCatDirLink = MySubCatDirLink.Replace("+", "-");
                    MySubCatDirLink = MySubCatDirLink.Replace(":", "-");
                    MySubCatDirLink = MySubCatDirLink.Replace(".", "-");
                    MySubCatDirLink = MySubCatDirLink.Replace(",", "-");
                    MySubCatDirLink = MySubCatDirLink.Replace("---", "-");
                    MySubCatDirLink = MySubCatDirLink.Replace("--", "-");




                    // Create Directory
                    MyReturn = MyReturn + "<td  width='250'><strong><a href='/ke~" + HttpUtility.HtmlAttributeEncode(MySubCatDirLink) + "~ca~" + HttpUtility.HtmlAttributeEncode(MySubCatID) + ".aspx'>" + HttpUtility.HtmlEncode(MySubCatName) + "</a></strong></td>";


                    MyCounterTdColumn++;

                    // After the fourth cell the row closes and counting restarts, so names 1 to 4
                    // fill row one and name 5 opens row two.
                    if (MyCounterTdColumn == 4)
                    {
                        MyReturn = MyReturn + "</tr>";
                        MyCounterTdColumn = 0;
                    }

                }



            }

            // When the cell count is not a multiple of four, the last row is closed only by this
            // table tag; with no names the result is an empty table.
            MyReturn  = MyReturn + "</table>";

            return MyReturn;

        }

    }
}
