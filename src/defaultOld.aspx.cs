/*
 * Builds the older home page. It inlines a static HTML file into a placeholder, then sets the
 * title, meta description and keywords from the MetaTags row for Default, putting the current host
 * name in place of %sitename%.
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
using System.IO;

using System.Data.OleDb;



namespace ShopzillaAPI
{
    public partial class _default2 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            // Set Cover Page
            string strContents = string.Empty;
            HtmlGenericControl ta = new HtmlGenericControl();
            // The path resolves relative to this page, and the file's HTML is inserted as is,
            // without encoding.
            string path2 = Server.MapPath("Controls/Cover/index.html");
            StreamReader sr2 = File.OpenText(path2);
            strContents = sr2.ReadToEnd();
            sr2.Close();
            ta.InnerHtml = strContents;
            DefaultPagePlaceHolder.Controls.Add(ta);



            // Page Title And Meta Tag

             ConnectionStringSettings ConnSettings = ConfigurationManager.ConnectionStrings["APIDB"];


             using OleDbConnection conn = new OleDbConnection(ConnSettings.ConnectionString);


             // One command and one connection serve all three queries, and only CommandText
             // changes. The connection is opened and closed around each ExecuteScalar and disposed
             // at the end of the method by the using declaration.
             OleDbCommand SelCommand = new OleDbCommand();
             SelCommand.CommandType = CommandType.Text;
             SelCommand.Connection = conn;



             SelCommand.CommandText = "SELECT [Title] FROM MetaTags WHERE [Page]='Default'";
             conn.Open();
             // If no MetaTags row has Page 'Default', ExecuteScalar yields null and ToString
             // throws.
             String SelTitle = SelCommand.ExecuteScalar().ToString();
             conn.Close();



             SelCommand.CommandText = "SELECT [Keyword] FROM MetaTags WHERE [Page]='Default'";
             conn.Open();
             String SelKeyword = SelCommand.ExecuteScalar().ToString();
             conn.Close();


             SelCommand.CommandText = "SELECT [Desc] FROM MetaTags WHERE [Page]='Default'";
             conn.Open();
             String SelDesc = SelCommand.ExecuteScalar().ToString();
             conn.Close();


             // Replace Meta Tags
             SelTitle = SelTitle.Replace("%sitename%", ShopzillaAPI.classes.GlobalDef.WebSiteName);
             // A stored text such as 'Welcome to %sitename%' becomes 'Welcome to' followed by the
             // request host.
             SelDesc = SelDesc.Replace("%sitename%", ShopzillaAPI.classes.GlobalDef.WebSiteName);
             SelKeyword = SelKeyword.Replace("%sitename%", ShopzillaAPI.classes.GlobalDef.WebSiteName);

             this.Page.Title = SelTitle;
             this.Page.MetaDescription = SelDesc;
             this.Page.MetaKeywords = SelKeyword;

        }

    }
}
