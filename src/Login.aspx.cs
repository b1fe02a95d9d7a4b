/*
 * Handles the admin login form: on button click it reads the stored password value from the APIDB
 * database and checks the typed password against it with PasswordHash.Verify. On a match it marks
 * the session as logged in and sends the browser to the admin page; otherwise it shows an error
 * label.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Security.Cryptography;
using System.Xml.XPath;
using System.Data.OleDb;
using ShopzillaAPI.classes;

namespace ShopzillaAPI
{
    public partial class Login : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void LoginButton_Click(object sender, EventArgs e)
        {
            ConnectionStringSettings Connection = ConfigurationManager.ConnectionStrings["APIDB"];
            OleDbConnection MyConnection = new OleDbConnection(Connection.ConnectionString);
            OleDbCommand MyCommand = new OleDbCommand();
            MyCommand.CommandType = CommandType.Text;
            MyCommand.Connection = MyConnection;
            // ExecuteScalar returns the first column of the first row, so a single stored value in
            // Pass serves as the password for the form.
            MyCommand.CommandText = "SELECT [Pass] FROM Pass";
            MyConnection.Open();
            string DBPassword = MyCommand.ExecuteScalar().ToString();
            MyConnection.Close();
            if (PasswordHash.Verify(PasswordTextBox.Text, DBPassword))
            {

                HttpContext.Current.Session["Login"] = "1";

                Response.Redirect("http://"+GlobalDef.WebSiteName+"/admin.aspx");

            }
            else
            {
                ErroPasswordLabel.Text = "Login Error, try again!";
            }
        }
    }
}
