/*
 * Master page code that colours the form background from the Theme table on each load.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using System.Web.UI.WebControls;

using System.Configuration;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Xml.Serialization;

namespace ShopzillaAPI
{
    public partial class _default : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            // BackgorundColour

            ConnectionStringSettings ConnSettings = ConfigurationManager.ConnectionStrings["APIDB"];

            // Call Database Handlers
            SqlDataSource SectionDataSource = new SqlDataSource(ConnSettings.ProviderName, ConnSettings.ConnectionString, "SELECT [PageBackColour] FROM [Theme]");

            GridView SectionGridview = new GridView();

            SectionGridview.DataSource = SectionDataSource;
            SectionGridview.DataBind();

            // Takes PageBackColour from the first Theme row returned and uses the text as a CSS
            // colour exactly as stored. An empty table makes Rows[0] throw.
            String BackgorundColour = SectionGridview.Rows[0].Cells[0].Text;

            form1.Style.Add("background-color", BackgorundColour);

        }
    }
}
