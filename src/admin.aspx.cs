/*
 * Runs an administration page that keeps site settings in the database named by the APIDB
 * connection string. Each link button loads one settings area into controls and switches
 * AdminMultiView to it, and each submit button writes the edited values back. Menu entries live in
 * a Menu table keyed by MenuId with a ParentId link, and the create, delete and reorder handlers
 * end by calling MenuLinkButton_Click to rebind the lists. Theme, Misc and Pass are read with
 * ExecuteScalar and updated without a WHERE clause, so they behave as one-row tables, while
 * MetaTags holds one row per page name. Every OleDb handler opens and closes the connection around
 * each single statement, and Page_Load sends visitors without a Login session entry back to the
 * default page.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using ShopzillaAPI.classes;
using System.IO;

namespace ShopzillaAPI
{
    public partial class admin : System.Web.UI.Page
    {
        /// <summary>
        /// Guards the page on every request, including postbacks, before any button handler runs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // When no Login entry is in the session, the indexer returns null and ToString
                // throws, which is what moves control into the catch below.
                if (HttpContext.Current.Session["Login"].ToString() == "1")
                {
                    
                }
                else
                {
                    
                }
            }
            catch
            {
                // The target is an absolute http URL built from GlobalDef.WebSiteName, so the
                // redirect leaves this page whatever path it was reached by.
                Response.Redirect(@"http://" + GlobalDef.WebSiteName + @"/default.aspx");
            }
        }

        protected void LoginStatus1_LoggingOut(object sender, LoginCancelEventArgs e)
        {
            
        }

        /// <summary>
        /// Runs after the login status control has signed the user out, and drops the page's own
        /// session flag as well.
        /// </summary>
        protected void LoginStatus1_LoggedOut(object sender, EventArgs e)
        {
            // Clearing the entry makes the next request to this page throw in Page_Load and be
            // redirected.
            HttpContext.Current.Session["Login"] = null;
            Response.Redirect(@"http://" + GlobalDef.WebSiteName + @"/default.aspx");
        }

        /// <summary>
        /// Loads the menu editor: the top list gets every Menu row, the child lists get rows under
        /// the current top selection, and the label shows the stored menu type. The other menu
        /// handlers call this after changing rows to refresh everything.
        /// </summary>
        protected void MenuLinkButton_Click(object sender, EventArgs e)
        {
            ConnectionStringSettings APIDB_ConnectionString = ConfigurationManager.ConnectionStrings["APIDB"];
            // The same APIDB entry also feeds OleDbConnection below, and the queries use
            // positional ? placeholders, so the order in which parameters are added decides
            // binding, not their names.
            SqlDataSource sds = new SqlDataSource(APIDB_ConnectionString.ProviderName, APIDB_ConnectionString.ConnectionString, "SELECT * FROM [Menu] ORDER BY [MenuId]");
            NameDropDownList.DataSource = sds;
            NameDropDownList.DataTextField = "InnerHtml";
            NameDropDownList.DataValueField = "MenuId";
            NameDropDownList.DataBind();
            // The item inserted at index 0 is relabelled "Top Category" with value "0".
            // CreateButton stores that value as ParentId for top-level entries, and DeleteButton
            // refuses to act on it.
            NameDropDownList.Items.Insert(0, "topcat");
            NameDropDownList.Items[0].Text = "Top Category";
            NameDropDownList.Items[0].Value = "0";
            sds = new SqlDataSource(APIDB_ConnectionString.ProviderName, APIDB_ConnectionString.ConnectionString, "SELECT * FROM [Menu] WHERE [ParentId]=? ORDER BY [MenuId]");
            // The selected value is captured as a string when the parameter is added and only
            // converted to Int32 when the list binds and the query runs.
            sds.SelectParameters.Add("ParentId", TypeCode.Int32, NameDropDownList.SelectedValue);
            SubCatDropDownList.DataSource = sds;
            SubCatDropDownList.DataTextField = "InnerHtml";
            SubCatDropDownList.DataValueField = "MenuId";
            SubCatDropDownList.DataBind();
            // The placeholder value "-1" is what UPButton treats as "no item above" and what
            // DownButton treats as "nothing selected".
            SubCatDropDownList.Items.Insert(0, "subcat");
            SubCatDropDownList.Items[0].Text = "Sub Categories";
            SubCatDropDownList.Items[0].Value = "-1";
            // TopURLDropDownList reuses the child query, so here it lists the LevelURL of the same
            // children; NameDropDownList_SelectedIndexChanged later rebinds it to the selected row
            // only.
            TopURLDropDownList.DataSource = sds;
            TopURLDropDownList.DataTextField = "LevelURL";
            TopURLDropDownList.DataValueField = "MenuId";
            TopURLDropDownList.DataBind();
            // Index 0 is the view holding the menu controls filled above.
            AdminMultiView.ActiveViewIndex = 0;
            OleDbConnection oleDbConn = new OleDbConnection(APIDB_ConnectionString.ConnectionString);
            OleDbCommand oleDbCmd = new OleDbCommand();
            oleDbCmd.CommandText = "SELECT [MenuType] FROM Theme";
            oleDbCmd.CommandType = CommandType.Text;
            oleDbCmd.Connection = oleDbConn;
            oleDbConn.Open();
            // ExecuteScalar returns the first column of the first row, so only one Theme row is
            // ever read; an empty table yields null and ToString would throw.
            string MenuType = oleDbCmd.ExecuteScalar().ToString();
            oleDbConn.Close();
            MenuTypeLabel.Text = MenuType;
        }

        /// <summary>
        /// Rebinds the child lists for the newly chosen top entry and shows that entry's own
        /// LevelURL.
        /// </summary>
        protected void NameDropDownList_SelectedIndexChanged(object sender, EventArgs e)
        {
            ConnectionStringSettings APIDB_ConnectionString = ConfigurationManager.ConnectionStrings["APIDB"];
            SqlDataSource sds=new SqlDataSource();
            try
            {
                sds = new SqlDataSource(APIDB_ConnectionString.ProviderName, APIDB_ConnectionString.ConnectionString, "SELECT * FROM [Menu] WHERE [ParentId]=? ORDER BY [MenuId]");
                sds.SelectParameters.Add("ParentId", TypeCode.Int32, NameDropDownList.SelectedValue);
                SubCatDropDownList.DataSource = sds;
                SubCatDropDownList.DataTextField = "InnerHtml";
                SubCatDropDownList.DataValueField = "MenuId";
                SubCatDropDownList.DataBind();
                // SubCatDropDownList.SelectedValue is read right after its DataBind, so
                // SubURLDropDownList shows the URL of whichever child is selected once the new
                // children are bound.
                sds = new SqlDataSource(APIDB_ConnectionString.ProviderName, APIDB_ConnectionString.ConnectionString, "SELECT * FROM [Menu] WHERE [MenuId]=? ORDER BY [MenuId]");
                sds.SelectParameters.Add("MenuId", TypeCode.Int32, SubCatDropDownList.SelectedValue);
                SubURLDropDownList.DataSource = sds;
                SubURLDropDownList.DataTextField = "LevelURL";
                SubURLDropDownList.DataValueField = "MenuId";
                SubURLDropDownList.DataBind();
            }
            catch
            {
                // Any failure while binding the children leaves both child lists empty rather than
                // still holding rows of the previous parent.
                SubCatDropDownList.Items.Clear();
                SubURLDropDownList.Items.Clear();
            }
            // This part is outside the try, so a failure here is not caught by the handler. It
            // selects the chosen row itself by MenuId and lists its LevelURL.
            sds = new SqlDataSource(APIDB_ConnectionString.ProviderName, APIDB_ConnectionString.ConnectionString, "SELECT * FROM [Menu] WHERE [MenuId]=? ORDER BY [MenuId]");
            sds.SelectParameters.Add("MenuId", TypeCode.Int32, NameDropDownList.SelectedValue);
            TopURLDropDownList.DataSource = sds;
            TopURLDropDownList.DataTextField = "LevelURL";
            TopURLDropDownList.DataValueField = "MenuId";
            TopURLDropDownList.DataBind();
        }

        /// <summary>
        /// Adds a Menu row under the selected top entry, using the next MenuId after the current
        /// maximum, then clears the inputs and reloads the menu view.
        /// </summary>
        protected void CreateButton_Click(object sender, EventArgs e)
        {
            ConnectionStringSettings APIDB_ConnectionString = ConfigurationManager.ConnectionStrings["APIDB"];
            OleDbConnection oleDbConn = new OleDbConnection(APIDB_ConnectionString.ConnectionString);
            OleDbCommand oleDbCmd = new OleDbCommand();
            oleDbCmd.CommandText = "SELECT MAX(MenuId) FROM Menu";
            oleDbCmd.CommandType = CommandType.Text;
            oleDbCmd.Connection = oleDbConn;
            oleDbConn.Open();
            // On an empty table MAX returns DBNull, the as-cast gives null and the id starts from
            // 0, so the first row gets 1; with a maximum of 12 the new row gets 13.
            int id = (oleDbCmd.ExecuteScalar() as int?) ?? 0;
            id++;
            oleDbConn.Close();
            string parentid = NameDropDownList.SelectedValue;
            string title = CategotyTextBox.Text;
            string url = UrlTextBox.Text;
            // OleDb binds ? placeholders by position, so the four values below must be added in
            // column order: id, parent id, title, URL.
            oleDbCmd.CommandText = "INSERT INTO Menu (MenuId, ParentId, InnerHtml, LevelURL) VALUES (?, ?, ?, ?)";
            // The command object is reused from the MAX query, so clearing keeps exactly four
            // parameters in place.
            oleDbCmd.Parameters.Clear();
            oleDbCmd.Parameters.AddWithValue("?", id);
            // int.Parse throws on a non-numeric value; selecting "Top Category" gives 0, making
            // the new row a top-level entry.
            oleDbCmd.Parameters.AddWithValue("?", int.Parse(parentid));
            oleDbCmd.Parameters.AddWithValue("?", title);
            oleDbCmd.Parameters.AddWithValue("?", url);
            oleDbCmd.CommandType = CommandType.Text;
            oleDbCmd.Connection = oleDbConn;
            oleDbConn.Open();
            oleDbCmd.ExecuteNonQuery();
            oleDbConn.Close();
            CategotyTextBox.Text = "";
            UrlTextBox.Text = "";
            // Rebinding through MenuLinkButton_Click makes the new row appear in the lists and
            // returns to the menu view.
            MenuLinkButton_Click(sender, e);
        }

        /// <summary>
        /// Shows the LevelURL of the selected child by querying its row by MenuId.
        /// </summary>
        protected void SubCatDropDownList_SelectedIndexChanged(object sender, EventArgs e)
        {
            ConnectionStringSettings APIDB_ConnectionString = ConfigurationManager.ConnectionStrings["APIDB"];
            SqlDataSource sds = new SqlDataSource(APIDB_ConnectionString.ProviderName, APIDB_ConnectionString.ConnectionString, "SELECT * FROM [Menu] WHERE [MenuId]=? ORDER BY [MenuId]");
            sds.SelectParameters.Add("MenuId", TypeCode.Int32, SubCatDropDownList.SelectedValue);
            SubURLDropDownList.DataSource = sds;
            SubURLDropDownList.DataTextField = "LevelURL";
            SubURLDropDownList.DataValueField = "MenuId";
            SubURLDropDownList.DataBind();
        }

        /// <summary>
        /// Deletes the selected top-list entry together with the rows whose ParentId points at it,
        /// then reloads the menu view.
        /// </summary>
        protected void DeleteButton_Click(object sender, EventArgs e)
        {
            // "0" is the Top Category placeholder, which has no row of its own to delete.
            if (NameDropDownList.SelectedValue == "0")
                return;
            ConnectionStringSettings APIDB_ConnectionString = ConfigurationManager.ConnectionStrings["APIDB"];
            OleDbConnection oleDbConn = new OleDbConnection(APIDB_ConnectionString.ConnectionString);
            OleDbCommand oleDbCmd = new OleDbCommand();
            oleDbCmd.CommandText = "DELETE FROM Menu WHERE [MenuId] = ?";
            oleDbCmd.Parameters.Clear();
            oleDbCmd.Parameters.AddWithValue("?", int.Parse(NameDropDownList.SelectedValue));
            oleDbCmd.CommandType = CommandType.Text;
            oleDbCmd.Connection = oleDbConn;
            oleDbConn.Open();
            oleDbCmd.ExecuteNonQuery();
            oleDbConn.Close();
            // This second statement removes only direct children; rows one level further down keep
            // a ParentId that now names a deleted id.
            oleDbCmd.CommandText = "DELETE FROM Menu WHERE [ParentId] = ?";
            oleDbCmd.Parameters.Clear();
            oleDbCmd.Parameters.AddWithValue("?", int.Parse(NameDropDownList.SelectedValue));
            oleDbCmd.CommandType = CommandType.Text;
            oleDbCmd.Connection = oleDbConn;
            oleDbConn.Open();
            oleDbCmd.ExecuteNonQuery();
            oleDbConn.Close();
            MenuLinkButton_Click(sender, e);
        }

        /// <summary>
        /// Moves the selected child one place up by swapping its MenuId with the item above it;
        /// since the lists are ordered by MenuId, the swap changes the displayed order.
        /// </summary>
        protected void UPButton_Click(object sender, EventArgs e)
        {
            try
            {
                ConnectionStringSettings APIDB_ConnectionString = ConfigurationManager.ConnectionStrings["APIDB"];
                OleDbConnection oleDbConn = new OleDbConnection(APIDB_ConnectionString.ConnectionString);
                OleDbCommand oleDbCmd = new OleDbCommand();
                string curid = SubCatDropDownList.SelectedValue;
                // With the first item selected the index becomes -1, the item lookup throws, and
                // the empty catch at the end turns the click into a no-op.
                string previd = SubCatDropDownList.Items[SubCatDropDownList.SelectedIndex - 1].Value;
                // The item above being the "-1" placeholder means the selection is already first,
                // so nothing changes.
                if (previd != "-1")
                {
                    // Swap trace with curid 7 and previd 5: row 7 and its children move to
                    // 99999999, row 5 and its children move to 7, then the 99999999 rows move to
                    // 5. The temporary id keeps two rows from holding the same MenuId at any step.
                    oleDbCmd.CommandText = "UPDATE Menu SET [MenuId]=99999999 WHERE [MenuId] = ?";
                    oleDbCmd.Parameters.Clear();
                    oleDbCmd.Parameters.AddWithValue("?", int.Parse(curid));
                    oleDbCmd.CommandType = CommandType.Text;
                    oleDbCmd.Connection = oleDbConn;
                    oleDbConn.Open();
                    oleDbCmd.ExecuteNonQuery();
                    oleDbConn.Close();
                    // Children are renumbered along with their parent, so each subtree stays
                    // attached to the row it belonged to after the swap.
                    oleDbCmd.CommandText = "UPDATE Menu SET [ParentId] = 99999999 WHERE [ParentId] = ?";
                    oleDbCmd.Parameters.Clear();
                    oleDbCmd.Parameters.AddWithValue("?", int.Parse(curid));
                    oleDbCmd.CommandType = CommandType.Text;
                    oleDbCmd.Connection = oleDbConn;
                    oleDbConn.Open();
                    oleDbCmd.ExecuteNonQuery();
                    oleDbConn.Close();
                    // This must run only after row curid has been moved to the temporary id;
                    // otherwise rows curid and previd would share an id and the next steps could
                    // not tell them apart.
                    oleDbCmd.CommandText = "UPDATE Menu SET [MenuId]=? WHERE [MenuId] = ?";
                    oleDbCmd.Parameters.Clear();
                    oleDbCmd.Parameters.AddWithValue("?", int.Parse(curid));
                    oleDbCmd.Parameters.AddWithValue("?", int.Parse(previd));
                    oleDbCmd.CommandType = CommandType.Text;
                    oleDbCmd.Connection = oleDbConn;
                    oleDbConn.Open();
                    oleDbCmd.ExecuteNonQuery();
                    oleDbConn.Close();
                    // The first ? is the new ParentId and the second is the one matched, following
                    // the positional binding order.
                    oleDbCmd.CommandText = "UPDATE Menu SET [ParentId]=? WHERE [ParentId] = ?";
                    oleDbCmd.Parameters.Clear();
                    oleDbCmd.Parameters.AddWithValue("?", int.Parse(curid));
                    oleDbCmd.Parameters.AddWithValue("?", int.Parse(previd));
                    oleDbCmd.CommandType = CommandType.Text;
                    oleDbCmd.Connection = oleDbConn;
                    oleDbConn.Open();
                    oleDbCmd.ExecuteNonQuery();
                    oleDbConn.Close();
                    // The temporary id is taken as fixed SQL text, so only the final id needs a
                    // parameter.
                    oleDbCmd.CommandText = "UPDATE Menu SET [MenuId]=? WHERE [MenuId] = 99999999";
                    oleDbCmd.Parameters.Clear();
                    oleDbCmd.Parameters.AddWithValue("?", int.Parse(previd));
                    oleDbCmd.CommandType = CommandType.Text;
                    oleDbCmd.Connection = oleDbConn;
                    oleDbConn.Open();
                    oleDbCmd.ExecuteNonQuery();
                    oleDbConn.Close();
                    oleDbCmd.CommandText = "UPDATE Menu SET [ParentId]=? WHERE [ParentId] = 99999999";
                    oleDbCmd.Parameters.Clear();
                    oleDbCmd.Parameters.AddWithValue("?", int.Parse(previd));
                    oleDbCmd.CommandType = CommandType.Text;
                    oleDbCmd.Connection = oleDbConn;
                    oleDbConn.Open();
                    oleDbCmd.ExecuteNonQuery();
                    oleDbConn.Close();
                    // Rebinding reorders the lists by MenuId so the swap becomes visible.
                    MenuLinkButton_Click(sender, e);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Moves the selected child one place down, using the same three-step swap as UPButton but
        /// with the item below.
        /// </summary>
        protected void DownButton_Click(object sender, EventArgs e)
        {
            try
            {
                ConnectionStringSettings APIDB_ConnectionString = ConfigurationManager.ConnectionStrings["APIDB"];
                OleDbConnection oleDbConn = new OleDbConnection(APIDB_ConnectionString.ConnectionString);
                OleDbCommand oleDbCmd = new OleDbCommand();
                string curid = SubCatDropDownList.SelectedValue;
                // The next item is looked up before the placeholder check; with the last item
                // selected the index is past the end, the lookup throws, and the empty catch
                // leaves the data unchanged.
                string nextid = SubCatDropDownList.Items[SubCatDropDownList.SelectedIndex + 1].Value;
                // The "-1" placeholder selected means no real child is chosen, so there is nothing
                // to move.
                if (curid == "-1")
                    return;
                // Trace with curid 4 and nextid 9: rows with id or parent 4 move to 99999999,
                // those with 9 move to 4, then 99999999 becomes 9.
                oleDbCmd.CommandText = "UPDATE Menu SET [MenuId]=99999999 WHERE [MenuId] = ?";
                oleDbCmd.Parameters.Clear();
                oleDbCmd.Parameters.AddWithValue("?", int.Parse(curid));
                oleDbCmd.CommandType = CommandType.Text;
                oleDbCmd.Connection = oleDbConn;
                oleDbConn.Open();
                oleDbCmd.ExecuteNonQuery();
                oleDbConn.Close();
                oleDbCmd.CommandText = "UPDATE Menu SET [ParentId] = 99999999 WHERE [ParentId] = ?";
                oleDbCmd.Parameters.Clear();
                oleDbCmd.Parameters.AddWithValue("?", int.Parse(curid));
                oleDbCmd.CommandType = CommandType.Text;
                oleDbCmd.Connection = oleDbConn;
                oleDbConn.Open();
                oleDbCmd.ExecuteNonQuery();
                oleDbConn.Close();
                oleDbCmd.CommandText = "UPDATE Menu SET [MenuId]=? WHERE [MenuId] = ?";
                oleDbCmd.Parameters.Clear();
                oleDbCmd.Parameters.AddWithValue("?", int.Parse(curid));
                oleDbCmd.Parameters.AddWithValue("?", int.Parse(nextid));
                oleDbCmd.CommandType = CommandType.Text;
                oleDbCmd.Connection = oleDbConn;
                oleDbConn.Open();
                oleDbCmd.ExecuteNonQuery();
                oleDbConn.Close();
                oleDbCmd.CommandText = "UPDATE Menu SET [ParentId]=? WHERE [ParentId] = ?";
                oleDbCmd.Parameters.Clear();
                oleDbCmd.Parameters.AddWithValue("?", int.Parse(curid));
                oleDbCmd.Parameters.AddWithValue("?", int.Parse(nextid));
                oleDbCmd.CommandType = CommandType.Text;
                oleDbCmd.Connection = oleDbConn;
                oleDbConn.Open();
                oleDbCmd.ExecuteNonQuery();
                oleDbConn.Close();
                oleDbCmd.CommandText = "UPDATE Menu SET [MenuId]=? WHERE [MenuId] = 99999999";
                oleDbCmd.Parameters.Clear();
                oleDbCmd.Parameters.AddWithValue("?", int.Parse(nextid));
                oleDbCmd.CommandType = CommandType.Text;
                oleDbCmd.Connection = oleDbConn;
                oleDbConn.Open();
                oleDbCmd.ExecuteNonQuery();
                oleDbConn.Close();
                oleDbCmd.CommandText = "UPDATE Menu SET [ParentId]=? WHERE [ParentId] = 99999999";
                oleDbCmd.Parameters.Clear();
                oleDbCmd.Parameters.AddWithValue("?", int.Parse(nextid));
                oleDbCmd.CommandType = CommandType.Text;
                oleDbCmd.Connection = oleDbConn;
                oleDbConn.Open();
                oleDbCmd.ExecuteNonQuery();
                oleDbConn.Close();
                MenuLinkButton_Click(sender, e);
            }
            catch
            { }
        }

        /// <summary>
        /// Saves the chosen menu type and shows it in the label.
        /// </summary>
        protected void MenuTypeSetButton_Click(object sender, EventArgs e)
        {
            ConnectionStringSettings APIDB_ConnectionString = ConfigurationManager.ConnectionStrings["APIDB"];
            OleDbConnection oleDbConn = new OleDbConnection(APIDB_ConnectionString.ConnectionString);
            OleDbCommand oleDbCmd = new OleDbCommand();
            string menutype = MenuTypeDropDownList.SelectedValue;
            // With no WHERE clause every Theme row gets the new value, which keeps the single row
            // that MenuLinkButton_Click reads up to date.
            oleDbCmd.CommandText = "UPDATE Theme SET [MenuType] = ?";
            oleDbCmd.Parameters.AddWithValue("?", menutype);
            oleDbCmd.CommandType = CommandType.Text;
            oleDbCmd.Connection = oleDbConn;
            oleDbConn.Open();
            oleDbCmd.ExecuteNonQuery();
            oleDbConn.Close();
            // The label is set from the selection directly rather than reading the value back from
            // the database.
            MenuTypeLabel.Text = menutype;
        }

        /// <summary>
        /// Fills the nine meta tag boxes, the title, keywords and description for each of the pages
        /// Default, Products and Offers, and then shows that view.
        /// </summary>
        protected void MetaTagButton_Click(object sender, EventArgs e)
        {
            ConnectionStringSettings APIDB_ConnectionString = ConfigurationManager.ConnectionStrings["APIDB"];
            OleDbConnection oleDbConn = new OleDbConnection(APIDB_ConnectionString.ConnectionString);
            OleDbCommand oleDbCmd = new OleDbCommand();
            oleDbCmd.CommandType = CommandType.Text;
            oleDbCmd.Connection = oleDbConn;
            // Page names are literal SQL text. A missing page row makes ExecuteScalar return null
            // and ToString throw, while a stored DBNull turns into an empty string.
            oleDbCmd.CommandText = "SELECT [Title] FROM MetaTags WHERE [Page]='Default'";
            oleDbConn.Open();
            string txt = oleDbCmd.ExecuteScalar().ToString();
            oleDbConn.Close();
            TitleDefaultBox.Text = txt;
            oleDbCmd.CommandText = "SELECT [Title] FROM MetaTags WHERE [Page]='Products'";
            oleDbConn.Open();
            txt = oleDbCmd.ExecuteScalar().ToString();
            oleDbConn.Close();
            TitleProdcutsBox.Text = txt;
            oleDbCmd.CommandText = "SELECT [Title] FROM MetaTags WHERE [Page]='Offers'";
            oleDbConn.Open();
            txt = oleDbCmd.ExecuteScalar().ToString();
            oleDbConn.Close();
            TitleOffersBox.Text = txt;
            oleDbCmd.CommandText = "SELECT [Keyword] FROM MetaTags WHERE [Page]='Default'";
            oleDbConn.Open();
            txt = oleDbCmd.ExecuteScalar().ToString();
            oleDbConn.Close();
            KeywordDefaultBox.Text = txt;
            oleDbCmd.CommandText = "SELECT [Keyword] FROM MetaTags WHERE [Page]='Products'";
            oleDbConn.Open();
            txt = oleDbCmd.ExecuteScalar().ToString();
            oleDbConn.Close();
            KeywordProductsBox.Text = txt;
            oleDbCmd.CommandText = "SELECT [Keyword] FROM MetaTags WHERE [Page]='Offers'";
            oleDbConn.Open();
            txt = oleDbCmd.ExecuteScalar().ToString();
            oleDbConn.Close();
            KeywordOffersBox.Text = txt;
            oleDbCmd.CommandText = "SELECT [Desc] FROM MetaTags WHERE [Page]='Default'";
            oleDbConn.Open();
            txt = oleDbCmd.ExecuteScalar().ToString();
            oleDbConn.Close();
            DescDefaultBox.Text = txt;
            oleDbCmd.CommandText = "SELECT [Desc] FROM MetaTags WHERE [Page]='Products'";
            oleDbConn.Open();
            txt = oleDbCmd.ExecuteScalar().ToString();
            oleDbConn.Close();
            DescProductsBox.Text = txt;
            oleDbCmd.CommandText = "SELECT [Desc] FROM MetaTags WHERE [Page]='Offers'";
            oleDbConn.Open();
            txt = oleDbCmd.ExecuteScalar().ToString();
            oleDbConn.Close();
            DescOffersBox.Text = txt;
            // Index 1 is the view holding the meta tag boxes filled above.
            AdminMultiView.ActiveViewIndex = 1;
        }

        /// <summary>
        /// Writes the nine meta tag boxes back to their MetaTags rows, one UPDATE per column and
        /// page, using the same box-to-row mapping that MetaTagButton_Click reads.
        /// </summary>
        protected void SubmitTagButton_Click(object sender, EventArgs e)
        {
            ConnectionStringSettings APIDB_ConnectionString = ConfigurationManager.ConnectionStrings["APIDB"];
            OleDbConnection oleDbConn = new OleDbConnection(APIDB_ConnectionString.ConnectionString);
            OleDbCommand oleDbCmd = new OleDbCommand();
            oleDbCmd.CommandType = CommandType.Text;
            oleDbCmd.Connection = oleDbConn;
            string txt = TitleDefaultBox.Text;
            oleDbCmd.CommandText = "UPDATE MetaTags SET [Title] = ? WHERE [Page] = 'Default'";
            // The command is reused for every update, so its parameters are cleared each time to
            // leave the single ? bound to the current box.
            oleDbCmd.Parameters.Clear();
            oleDbCmd.Parameters.AddWithValue("?", txt);
            oleDbConn.Open();
            oleDbCmd.ExecuteNonQuery();
            oleDbConn.Close();
            txt = TitleProdcutsBox.Text;
            oleDbCmd.CommandText = "UPDATE MetaTags SET [Title] = ? WHERE [Page] = 'Products'";
            oleDbCmd.Parameters.Clear();
            oleDbCmd.Parameters.AddWithValue("?", txt);
            oleDbConn.Open();
            oleDbCmd.ExecuteNonQuery();
            oleDbConn.Close();
            txt = TitleOffersBox.Text;
            oleDbCmd.CommandText = "UPDATE MetaTags SET [Title] = ? WHERE [Page] = 'Offers'";
            oleDbCmd.Parameters.Clear();
            oleDbCmd.Parameters.AddWithValue("?", txt);
            oleDbConn.Open();
            oleDbCmd.ExecuteNonQuery();
            oleDbConn.Close();
            txt = KeywordDefaultBox.Text;
            oleDbCmd.CommandText = "UPDATE MetaTags SET [Keyword] = ? WHERE [Page] = 'Default'";
            oleDbCmd.Parameters.Clear();
            oleDbCmd.Parameters.AddWithValue("?", txt);
            oleDbConn.Open();
            oleDbCmd.ExecuteNonQuery();
            oleDbConn.Close();
            txt = KeywordProductsBox.Text;
            oleDbCmd.CommandText = "UPDATE MetaTags SET [Keyword] = ? WHERE [Page] = 'Products'";
            oleDbCmd.Parameters.Clear();
            oleDbCmd.Parameters.AddWithValue("?", txt);
            oleDbConn.Open();
            oleDbCmd.ExecuteNonQuery();
            oleDbConn.Close();
            txt = KeywordOffersBox.Text;
            oleDbCmd.CommandText = "UPDATE MetaTags SET [Keyword] = ? WHERE [Page] = 'Offers'";
            oleDbCmd.Parameters.Clear();
            oleDbCmd.Parameters.AddWithValue("?", txt);
            oleDbConn.Open();
            oleDbCmd.ExecuteNonQuery();
            oleDbConn.Close();
            txt = DescDefaultBox.Text;
            oleDbCmd.CommandText = "UPDATE MetaTags SET [Desc] = ? WHERE [Page] = 'Default'";
            oleDbCmd.Parameters.Clear();
            oleDbCmd.Parameters.AddWithValue("?", txt);
            oleDbConn.Open();
            oleDbCmd.ExecuteNonQuery();
            oleDbConn.Close();
            txt = DescProductsBox.Text;
            oleDbCmd.CommandText = "UPDATE MetaTags SET [Desc] = ? WHERE [Page] = 'Products'";
            oleDbCmd.Parameters.Clear();
            oleDbCmd.Parameters.AddWithValue("?", txt);
            oleDbConn.Open();
            oleDbCmd.ExecuteNonQuery();
            oleDbConn.Close();
            txt = DescOffersBox.Text;
            oleDbCmd.CommandText = "UPDATE MetaTags SET [Desc] = ? WHERE [Page] = 'Offers'";
            oleDbCmd.Parameters.Clear();
            oleDbCmd.Parameters.AddWithValue("?", txt);
            oleDbConn.Open();
            oleDbCmd.ExecuteNonQuery();
            oleDbConn.Close();
        }

        /// <summary>
        /// Loads the nine theme colour columns into their text boxes and shows the theme view.
        /// </summary>
        protected void ThemeButton_Click(object sender, EventArgs e)
        {
            ConnectionStringSettings APIDB_ConnectionString = ConfigurationManager.ConnectionStrings["APIDB"];
            OleDbConnection oleDbConn = new OleDbConnection(APIDB_ConnectionString.ConnectionString);
            OleDbCommand oleDbCmd = new OleDbCommand();
            oleDbCmd.CommandType = CommandType.Text;
            oleDbCmd.Connection = oleDbConn;
            oleDbCmd.CommandText = "SELECT [PageBackColour] FROM Theme";
            oleDbConn.Open();
            string txt = oleDbCmd.ExecuteScalar().ToString();
            oleDbConn.Close();
            PageBackTextBox.Text = txt;
            oleDbCmd.CommandText = "SELECT [FiltersHeaderBackColour] FROM Theme";
            oleDbConn.Open();
            txt = oleDbCmd.ExecuteScalar().ToString();
            oleDbConn.Close();
            FiltersHeaderTextBox.Text = txt;
            oleDbCmd.CommandText = "SELECT [FiltersBodyBackColour] FROM Theme";
            oleDbConn.Open();
            txt = oleDbCmd.ExecuteScalar().ToString();
            oleDbConn.Close();
            FiltersBodyTextBox.Text = txt;
            // The column and box names differ here: BodyHeaderBackColour feeds
            // ProductsHeaderTextBox and BodyBackColour feeds ProductsBodyTextBox, and
            // ThemeSubmitButton_Click uses the same pairing.
            oleDbCmd.CommandText = "SELECT [BodyHeaderBackColour] FROM Theme";
            oleDbConn.Open();
            txt = oleDbCmd.ExecuteScalar().ToString();
            oleDbConn.Close();
            ProductsHeaderTextBox.Text = txt;
            oleDbCmd.CommandText = "SELECT [BodyBackColour] FROM Theme";
            oleDbConn.Open();
            txt = oleDbCmd.ExecuteScalar().ToString();
            oleDbConn.Close();
            ProductsBodyTextBox.Text = txt;
            oleDbCmd.CommandText = "SELECT [TopCatHeaderBackColour] FROM Theme";
            oleDbConn.Open();
            txt = oleDbCmd.ExecuteScalar().ToString();
            oleDbConn.Close();
            TopCatHeaderTextBox.Text = txt;
            oleDbCmd.CommandText = "SELECT [TopCatBodyBackColour] FROM Theme";
            oleDbConn.Open();
            txt = oleDbCmd.ExecuteScalar().ToString();
            oleDbConn.Close();
            TopCatBodyTextBox.Text = txt;
            oleDbCmd.CommandText = "SELECT [SubCatHeaderBackColour] FROM Theme";
            oleDbConn.Open();
            txt = oleDbCmd.ExecuteScalar().ToString();
            oleDbConn.Close();
            SubCatHeaderTextBox.Text = txt;
            oleDbCmd.CommandText = "SELECT [SubCatBodyBackColour] FROM Theme";
            oleDbConn.Open();
            txt = oleDbCmd.ExecuteScalar().ToString();
            oleDbConn.Close();
            SubCatBodyTextBox.Text = txt;
            // Index 2 is the view holding the colour boxes filled above.
            AdminMultiView.ActiveViewIndex = 2;
        }

        /// <summary>
        /// Writes each colour box back to its Theme column. Adding a colour means adding a column
        /// read in ThemeButton_Click, a write here and a text box field.
        /// </summary>
        protected void ThemeSubmitButton_Click(object sender, EventArgs e)
        {
            ConnectionStringSettings APIDB_ConnectionString = ConfigurationManager.ConnectionStrings["APIDB"];
            OleDbConnection oleDbConn = new OleDbConnection(APIDB_ConnectionString.ConnectionString);
            OleDbCommand oleDbCmd = new OleDbCommand();
            oleDbCmd.CommandType = CommandType.Text;
            oleDbCmd.Connection = oleDbConn;
            string txt = PageBackTextBox.Text;
            // As with the menu type, there is no WHERE clause, so every Theme row receives each
            // colour.
            oleDbCmd.CommandText = "UPDATE Theme SET [PageBackColour] = ?";
            oleDbCmd.Parameters.Clear();
            oleDbCmd.Parameters.AddWithValue("?", txt);
            oleDbConn.Open();
            oleDbCmd.ExecuteNonQuery();
            oleDbConn.Close();
            txt = FiltersHeaderTextBox.Text;
            oleDbCmd.CommandText = "UPDATE Theme SET [FiltersHeaderBackColour] = ?";
            oleDbCmd.Parameters.Clear();
            oleDbCmd.Parameters.AddWithValue("?", txt);
            oleDbConn.Open();
            oleDbCmd.ExecuteNonQuery();
            oleDbConn.Close();
            txt = FiltersBodyTextBox.Text;
            oleDbCmd.CommandText = "UPDATE Theme SET [FiltersBodyBackColour] = ?";
            oleDbCmd.Parameters.Clear();
            oleDbCmd.Parameters.AddWithValue("?", txt);
            oleDbConn.Open();
            oleDbCmd.ExecuteNonQuery();
            oleDbConn.Close();
            txt = ProductsHeaderTextBox.Text;
            oleDbCmd.CommandText = "UPDATE Theme SET [BodyHeaderBackColour] = ?";
            oleDbCmd.Parameters.Clear();
            oleDbCmd.Parameters.AddWithValue("?", txt);
            oleDbConn.Open();
            oleDbCmd.ExecuteNonQuery();
            oleDbConn.Close();
            txt = ProductsBodyTextBox.Text;
            oleDbCmd.CommandText = "UPDATE Theme SET [BodyBackColour] = ?";
            oleDbCmd.Parameters.Clear();
            oleDbCmd.Parameters.AddWithValue("?", txt);
            oleDbConn.Open();
            oleDbCmd.ExecuteNonQuery();
            oleDbConn.Close();
            txt = TopCatHeaderTextBox.Text;
            oleDbCmd.CommandText = "UPDATE Theme SET [TopCatHeaderBackColour] = ?";
            oleDbCmd.Parameters.Clear();
            oleDbCmd.Parameters.AddWithValue("?", txt);
            oleDbConn.Open();
            oleDbCmd.ExecuteNonQuery();
            oleDbConn.Close();
            txt = TopCatBodyTextBox.Text;
            oleDbCmd.CommandText = "UPDATE Theme SET [TopCatBodyBackColour] = ?";
            oleDbCmd.Parameters.Clear();
            oleDbCmd.Parameters.AddWithValue("?", txt);
            oleDbConn.Open();
            oleDbCmd.ExecuteNonQuery();
            oleDbConn.Close();
            txt = SubCatHeaderTextBox.Text;
            oleDbCmd.CommandText = "UPDATE Theme SET [SubCatHeaderBackColour] = ?";
            oleDbCmd.Parameters.Clear();
            oleDbCmd.Parameters.AddWithValue("?", txt);
            oleDbConn.Open();
            oleDbCmd.ExecuteNonQuery();
            oleDbConn.Close();
            txt = SubCatBodyTextBox.Text;
            oleDbCmd.CommandText = "UPDATE Theme SET [SubCatBodyBackColour] = ?";
            oleDbCmd.Parameters.Clear();
            oleDbCmd.Parameters.AddWithValue("?", txt);
            oleDbConn.Open();
            oleDbCmd.ExecuteNonQuery();
            oleDbConn.Close();
        }

        /// <summary>
        /// Saves the mail server, sender and recipient to the Misc table, updating every row in the
        /// same one-row way as Theme.
        /// </summary>
        protected void MailSubmitButton_Click(object sender, EventArgs e)
        {
            ConnectionStringSettings APIDB_ConnectionString = ConfigurationManager.ConnectionStrings["APIDB"];
            OleDbConnection oleDbConn = new OleDbConnection(APIDB_ConnectionString.ConnectionString);
            OleDbCommand oleDbCmd = new OleDbCommand();
            oleDbCmd.CommandType = CommandType.Text;
            oleDbCmd.Connection = oleDbConn;
            string txt = MailServerTextBox.Text;
            oleDbCmd.CommandText = "UPDATE Misc SET [MailServer] = ?";
            oleDbCmd.Parameters.Clear();
            oleDbCmd.Parameters.AddWithValue("?", txt);
            oleDbConn.Open();
            oleDbCmd.ExecuteNonQuery();
            oleDbConn.Close();
            txt = FromTextBox.Text;
            oleDbCmd.CommandText = "UPDATE Misc SET [MailFrom] = ?";
            oleDbCmd.Parameters.Clear();
            oleDbCmd.Parameters.AddWithValue("?", txt);
            oleDbConn.Open();
            oleDbCmd.ExecuteNonQuery();
            oleDbConn.Close();
            txt = ToTextBox.Text;
            oleDbCmd.CommandText = "UPDATE Misc SET [MailTo] = ?";
            oleDbCmd.Parameters.Clear();
            oleDbCmd.Parameters.AddWithValue("?", txt);
            oleDbConn.Open();
            oleDbCmd.ExecuteNonQuery();
            oleDbConn.Close();
        }

        /// <summary>
        /// Loads the mail settings from the first Misc row into the text boxes and shows the mail
        /// view.
        /// </summary>
        protected void MailButton_Click(object sender, EventArgs e)
        {
            ConnectionStringSettings APIDB_ConnectionString = ConfigurationManager.ConnectionStrings["APIDB"];
            OleDbConnection oleDbConn = new OleDbConnection(APIDB_ConnectionString.ConnectionString);
            OleDbCommand oleDbCmd = new OleDbCommand();
            oleDbCmd.CommandType = CommandType.Text;
            oleDbCmd.Connection = oleDbConn;
            oleDbCmd.CommandText = "SELECT [MailServer] FROM Misc";
            oleDbConn.Open();
            string txt = oleDbCmd.ExecuteScalar().ToString();
            oleDbConn.Close();
            MailServerTextBox.Text = txt;
            oleDbCmd.CommandText = "SELECT [MailFrom] FROM Misc";
            oleDbConn.Open();
            txt = oleDbCmd.ExecuteScalar().ToString();
            oleDbConn.Close();
            FromTextBox.Text = txt;
            oleDbCmd.CommandText = "SELECT [MailTo] FROM Misc";
            oleDbConn.Open();
            txt = oleDbCmd.ExecuteScalar().ToString();
            oleDbConn.Close();
            ToTextBox.Text = txt;
            // Index 3 is the view holding the mail boxes filled above.
            AdminMultiView.ActiveViewIndex = 3;
        }

        /// <summary>
        /// Only switches the view; nothing is loaded for it here.
        /// </summary>
        protected void FrontPageButton_Click(object sender, EventArgs e)
        {
            AdminMultiView.ActiveViewIndex = 4;
        }

        /// <summary>
        /// Only switches the view; the password handler below does the work.
        /// </summary>
        protected void PasswordButton_Click(object sender, EventArgs e)
        {
            AdminMultiView.ActiveViewIndex = 5;
        }

        /// <summary>
        /// Changes the admin password after checking the current one against the stored value in
        /// the Pass table.
        /// </summary>
        protected void PasswordSubmitButton_Click(object sender, EventArgs e)
        {
            ConnectionStringSettings APIDB_ConnectionString = ConfigurationManager.ConnectionStrings["APIDB"];
            OleDbConnection oleDbConn = new OleDbConnection(APIDB_ConnectionString.ConnectionString);
            OleDbCommand oleDbCmd = new OleDbCommand();
            oleDbCmd.CommandType = CommandType.Text;
            oleDbCmd.Connection = oleDbConn;
            // Reads the stored value from the first Pass row; an empty table makes ToString throw.
            oleDbCmd.CommandText = "SELECT [Pass] FROM Pass";
            oleDbConn.Open();
            string txt = oleDbCmd.ExecuteScalar().ToString();
            oleDbConn.Close();
            oleDbCmd.CommandType = CommandType.Text;
            oleDbCmd.Connection = oleDbConn;
            string currentpw = CurrentPasswordTextBox.Text;
            // PasswordHash.Verify is given the typed password and the stored value, and its result
            // alone decides whether the change may go ahead.
            if (PasswordHash.Verify(currentpw, txt))
            {
                // The only check made on the new password is that both entry boxes hold the same
                // text.
                if (NewPasswordTextBox.Text == New2PasswordTextBox.Text)
                {
                    oleDbCmd.CommandText = "UPDATE Pass SET [Pass] = ?";
                    // The stored value comes from PasswordHash.Hash, so it stays in the form that
                    // Verify expects on the next change. The command has no earlier parameters, so
                    // this ? is the only one.
                    oleDbCmd.Parameters.AddWithValue("?", PasswordHash.Hash(NewPasswordTextBox.Text));
                    oleDbConn.Open();
                    oleDbCmd.ExecuteNonQuery();
                    oleDbConn.Close();
                    PasswordErrorLabel.Text = "Password updated!";
                }
                else
                {
                    PasswordErrorLabel.Text = "New passwords mismatch!";
                }
            }
            else
            {
                PasswordErrorLabel.Text = "Current password is wrong!";
            }
        }

        /// <summary>
        /// Clears the session flag so later loads of this page are redirected by Page_Load, then
        /// leaves for the default page.
        /// </summary>
        protected void LogoutButton_Click(object sender, EventArgs e)
        {
            HttpContext.Current.Session["Login"] = null;
            Response.Redirect(@"http://" + GlobalDef.WebSiteName + @"/default.aspx");
        }

        /// <summary>
        /// Shows the analytics snippet stored on disk and a link to the site's sitemap handler.
        /// </summary>
        protected void GoogleButton_Click(object sender, EventArgs e)
        {
            // MapPath resolves the path relative to this page's folder.
            string file = Server.MapPath(@"Misc/analytics.txt");
            // File.OpenText throws if the file is missing, and nothing in this handler catches it.
            StreamReader sr = File.OpenText(file);
            string input = sr.ReadToEnd();
            // HtmlEncode makes the label show the snippet as visible text instead of letting the
            // browser run it as markup.
            AnalyticsLabel.Text = HttpUtility.HtmlEncode(input);
            sr.Close();
            sr.Dispose();
            // The link text and target are the same absolute URL built from GlobalDef.WebSiteName.
            SitemapLink.Text = @"http://" + GlobalDef.WebSiteName + @"/sitemap.ashx";
            SitemapLink.NavigateUrl = @"http://" + GlobalDef.WebSiteName + @"/sitemap.ashx";
            // Index 6 is the view holding the analytics label and sitemap link set above.
            AdminMultiView.ActiveViewIndex = 6;
        }
    }

}
