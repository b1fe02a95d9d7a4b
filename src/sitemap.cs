/*
 * Serves an XML sitemap over HTTP: ProcessRequest writes the string that MakeXMLLinks builds.
 * MakeXMLLinks lists the site root, each top category from the TopCategories table, and, for each
 * top category, every sub-category returned by the Shopzilla taxonomy service. One sitemap request
 * therefore makes one remote XML request per top category. URLs use the same cat~ and ke~ slug
 * formats as the home page links, and every entry carries today's date as lastmod and a weekly
 * change frequency.
 */
using System;
using System.Web;
using System.Xml;
using System.Configuration;
using System.Web.UI.HtmlControls;
using ShopzillaAPI.classes;

namespace ShopzillaAPI
{
    public class sitemap : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/xml";
            context.Response.Write(sitemap.MakeXMLLinks());
        }

        /// <summary>
        /// The whole document is built in memory as one string and returned only when it is
        /// complete, so an exception from the database or the remote feed fails the request.
        /// </summary>
        public static string MakeXMLLinks()
        {
            ConnectionStringSettings Connection = ConfigurationManager.ConnectionStrings["APIDB"];
            System.Web.UI.WebControls.SqlDataSource sds = new System.Web.UI.WebControls.SqlDataSource(Connection.ProviderName, Connection.ConnectionString, "SELECT * FROM [TopCategories] ORDER BY [Name]");

            System.Web.UI.WebControls.GridView dv = new System.Web.UI.WebControls.GridView();
            dv.DataSource = sds;
            dv.DataBind();

            System.Web.UI.WebControls.GridView dvMain = new System.Web.UI.WebControls.GridView();
            dvMain.DataSource = sds;
            dvMain.DataBind();

            string sitemap = @"<?xml version=""1.0"" encoding=""utf-8""?><urlset xmlns=""http://www.google.com/schemas/sitemap/0.84"">";

            sitemap += @"<url><loc>http://" +GlobalDef.WebSiteName+ "</loc><lastmod>" + System.DateTime.Now.ToString("yyyy-MM-dd") + @"</lastmod><changefreq>weekly</changefreq></url>";

            string url = string.Empty;

            int i = 0;
            for (i = 0; i < dvMain.Rows.Count; i++)
            {
                // This chain replaces no "." or ",", so "Toys, Games" becomes "Toys,-Games".
                string MainCategory = dvMain.Rows[i].Cells[1].Text;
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
                MainCategory = MainCategory.Replace("---", "-");
                MainCategory = MainCategory.Replace("--", "-");

                // Cell 2 supplies the category id, both for this URL and for the taxonomy request
                // below.
                url = "http://" +GlobalDef.WebSiteName+ "/cat~" + MainCategory + "~cid~"+dvMain.Rows[i].Cells[2].Text+".aspx";

                sitemap += @"<url><loc>" + url + "</loc><lastmod>" + System.DateTime.Now.ToString("yyyy-MM-dd") + @"</lastmod><changefreq>weekly</changefreq></url>";

                string ShopzillaURL = GlobalDef.ShopzillaCatalog + GlobalDef.ShopzillaTaxonomyCatalog + GlobalDef.ShopzillaAPIKey + "&publisherId=" + GlobalDef.ShopzillaPublisherID + "&categoryId=" + dvMain.Rows[i].Cells[2].Text+"&sort=name_asc";
                string CategoryID = string.Empty;
                string CategoryName = string.Empty;


                using XmlTextReader xmlTR = new XmlTextReader(ShopzillaURL);
                xmlTR.DtdProcessing = DtdProcessing.Ignore;
                while (xmlTR.Read())
                {
                    if (xmlTR.Name.ToString() == "Category")
                    {
                        // The id read here is paired with every later name element until the next
                        // Category element replaces it.
                        CategoryID = xmlTR.GetAttribute("id"); 
                        
                    }
                    else if (xmlTR.Name.ToString() == "name")
                    {
                        
                        // ReadString returns the decoded element text, so "Home & Garden" becomes
                        // "Home-&-Garden", then "Home---Garden" after the "&" pass, and finally
                        // "Home-Garden" after the "---" pass.
                        CategoryName = xmlTR.ReadString();

                        MainCategory = CategoryName;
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
                        MainCategory = MainCategory.Replace("---", "-");
                        MainCategory = MainCategory.Replace("--", "-");

                        url = "http://" +GlobalDef.WebSiteName+ "/ke~" + MainCategory + "~ca~"+CategoryID+".aspx";

                        // SecurityElement.Escape turns &, <, >, quotes and apostrophes into XML
                        // entities, so the URL stays valid inside loc.
                        sitemap += @"<url><loc>" + System.Security.SecurityElement.Escape(url) + "</loc><lastmod>" + System.DateTime.Now.ToString("yyyy-MM-dd") + @"</lastmod><changefreq>weekly</changefreq></url>";

                        
                    }
                }






            }

            sitemap += "</urlset>";

            return sitemap;

        }


        /// <summary>
        /// Returning false makes ASP.NET create a new handler instance for each request rather than
        /// reusing one.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
