/*
 * Code-behind for the footer user control; its load handler is empty, so only the markup renders.
 */
using System;
using System.Data.OleDb;
using System.Web.UI.HtmlControls;
using System.Web;
using System.Web.UI;

namespace ShopzillaAPI.Controls.HF
{
    public partial class Footer : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
