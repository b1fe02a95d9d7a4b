/*
 * Picks the header menu's style folder from the database on every load, and sends search text to a
 * keyword results path on the current host.
 */
using System;
using System.Web.UI.WebControls;
using OboutInc.EasyMenu_Pro;
using System.Data;
using System.Data.OleDb;
using System.Configuration;
using System.Web.UI.HtmlControls;
using System.Web;

namespace ShopzillaAPI.Controls.HF
{
    public partial class Header : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            // Reads MenuType from the Theme row with ID 1; that value names the style subfolder
            // under Controls/Menu/styles.
            ConnectionStringSettings ConnSettings = ConfigurationManager.ConnectionStrings["APIDB"];

            OleDbConnection conn = new OleDbConnection(ConnSettings.ConnectionString);

            OleDbCommand SelCommand = new OleDbCommand();
            SelCommand.CommandText = "SELECT [MenuType] FROM Theme WHERE ID=1";
            SelCommand.CommandType = CommandType.Text;
            SelCommand.Connection = conn;
            conn.Open();
            // ExecuteScalar returns null when no Theme row has ID 1, so ToString throws and the
            // header fails to load.
            String SelActiveMenuID = SelCommand.ExecuteScalar().ToString();
            conn.Close();


            // Set Menu Style
            EasyMenuMain.StyleFolder = "../../Controls/Menu/styles/" + SelActiveMenuID;

        }

        protected void FindButton_Click(object sender, EventArgs e)
        {

            Response.Redirect("http://" + ShopzillaAPI.classes.GlobalDef.WebSiteName + "/ke~" + SearchTextBox.Text + ".aspx");

        }

    }

}
