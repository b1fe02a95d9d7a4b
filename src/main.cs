/*
 * Renders a product search page from a remote catalog feed: query-string values are copied into
 * the session, XMLString turns the session into a request URL, and the returned XML is loaded into
 * a DataSet whose node tables are bound to hidden GridViews and read back by row and column index.
 * Page_Load then builds either a filterable product list or, when Offers is set, a single
 * product's offer comparison table, as raw HTML strings. It then adds pagination links and a
 * right-panel ad. MakeLink and MakeFilterLink build links only from session state. Because of
 * that, the page often saves some session keys, overwrites them, builds a link and restores them,
 * and this order must be kept.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Globalization;
using System.Data.OleDb;
using ShopzillaAPI.classes;


namespace ShopzillaAPI
{
    /// <summary>
    /// Code-behind for the results page. All per-request state lives in HttpContext session keys
    /// rather than fields, so the helper methods and the sort handler communicate with Page_Load
    /// only through the session.
    /// </summary>
    public class main : System.Web.UI.Page
    {
        /// <summary>
        /// These protected fields are not assigned in this class; ASP.NET Web Forms binds them to
        /// the markup controls with the same IDs, so renaming one requires renaming the control
        /// too.
        /// </summary>
        protected ScriptManager MainPageScriptManager;
        protected Panel FiltersHeaderPanel;
        protected Label FiltersLabel;
        protected Panel FiltersPanel;
        protected Label SortLabel;
        /// <summary>
        /// Index 0 means no sort, 1 maps to price_asc and 2 to price_desc; Page_Load and the change
        /// handler both depend on this ordering.
        /// </summary>
        protected DropDownList SortDropDownList;
        /// <summary>
        /// Receives the Remove Filters link followed by one bold heading and a column of value
        /// links for every attribute in the feed.
        /// </summary>
        protected PlaceHolder FiltersPlaceHolder;
        protected Panel BodyHeaderPanel;
        /// <summary>
        /// Shows the title-cased keyword, plus the product count in list mode only.
        /// </summary>
        protected Label BodyTotalResultsLabel;
        /// <summary>
        /// Accumulates the names of applied filter values as "Filters: a, b" while the filter links
        /// are built.
        /// </summary>
        protected Label AllFiltersLabel;
        protected Panel BodyPanel;
        /// <summary>
        /// Gets a single generic control holding the whole results HTML string.
        /// </summary>
        protected PlaceHolder ProductsPlaceHolder;
        /// <summary>
        /// Gets the First/Previous/Next/Last links and the page counter.
        /// </summary>
        protected PlaceHolder BodyFooterPlaceHolder;
        protected Panel Panel1;
        /// <summary>
        /// Gets the unmodified contents of the right-panel ad text file.
        /// </summary>
        protected PlaceHolder AdsPlaceHolder;

        /// <summary>
        /// Runs the whole request in a fixed order: session from query string, theme colours,
        /// catalog fetch, grid binding, meta templates, filter links, list or offer HTML,
        /// pagination, ad. Later steps read session keys that earlier steps set or temporarily
        /// rewrite, so reordering them changes the generated URLs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Every key is reassigned on each request, and QueryString returns null for a missing
            // parameter, so a value never carries over from an earlier request unless it is in the
            // current URL.
            HttpContext.Current.Session["Keyword"] = Request.QueryString["Keyword"];
            HttpContext.Current.Session["Product"] = Request.QueryString["Product"];
            HttpContext.Current.Session["Brand"] = Request.QueryString["Brand"];
            HttpContext.Current.Session["Category"] = Request.QueryString["Category"];
            HttpContext.Current.Session["Merchant"] = Request.QueryString["Merchant"];
            HttpContext.Current.Session["MinPrice"] = Request.QueryString["MinPrice"];
            HttpContext.Current.Session["MaxPrice"] = Request.QueryString["MaxPrice"];
            HttpContext.Current.Session["Offers"] = Request.QueryString["Offers"];
            HttpContext.Current.Session["Sort"] = Request.QueryString["Sort"];
            HttpContext.Current.Session["Start"] = Request.QueryString["Start"];
            // This fixed value feeds both the results and resultsOffers parameters in XMLString
            // and the page step in the pagination arithmetic below.
            HttpContext.Current.Session["Results"] = "20"; // always overwrites results to equal 20
            HttpContext.Current.Session["AttrFilter"] = Request.QueryString["AttrFilter"];
            HttpContext.Current.Session["FiltersCount"] = Request.QueryString["FiltersCount"];

            // Set panel colors from database
            ConnectionStringSettings ConnString = ConfigurationManager.ConnectionStrings["APIDB"];
            // Only the first column of the first row is used for each colour; if the Theme table
            // is empty, Rows[0] throws and, with no try here, the page fails.
            SqlDataSource oSQLView = new SqlDataSource(ConnString.ProviderName, ConnString.ConnectionString, "SELECT [FiltersHeaderBackColour] FROM [Theme]");
            GridView vwGrd = new GridView();
            vwGrd.DataSource = oSQLView;
            vwGrd.DataBind();
            FiltersHeaderPanel.Style.Add("background-color", vwGrd.Rows[0].Cells[0].Text);

            // Changing SelectCommand and calling DataBind again on the same grid re-runs the
            // query, so each of the four colours costs one database round trip.
            oSQLView.SelectCommand = "SELECT [FiltersBodyBackColour] FROM [Theme]";
            vwGrd.DataBind();
            FiltersPanel.Style.Add("background-color", vwGrd.Rows[0].Cells[0].Text);

            oSQLView.SelectCommand = "SELECT [BodyHeaderBackColour] FROM [Theme]";
            vwGrd.DataBind();
            BodyHeaderPanel.Style.Add("background-color", vwGrd.Rows[0].Cells[0].Text);

            oSQLView.SelectCommand = "SELECT [BodyBackColour] FROM [Theme]";
            vwGrd.DataBind();
            BodyPanel.Style.Add("background-color", vwGrd.Rows[0].Cells[0].Text);

            // On a postback the dropdown keeps the posted selection, so it is only initialised
            // from the session on the first load; otherwise SortDropDownList_SelectedIndexChanged
            // would not see the user's choice.
            if (!IsPostBack)
            {
                if(HttpContext.Current.Session["Sort"] != null)
                {
                    // Any Sort value other than the two known strings falls back to index 0,
                    // although the raw value is still sent to the catalog and kept in links.
                    if(HttpContext.Current.Session["Sort"].ToString() == "price_asc")
                        SortDropDownList.SelectedIndex = 1;
                    else if(HttpContext.Current.Session["Sort"].ToString() == "price_desc")
                        SortDropDownList.SelectedIndex = 2;
                    else
                        SortDropDownList.SelectedIndex = 0;
                }
                else
                    SortDropDownList.SelectedIndex = 0;
            }

            // Grab the xml from shopzilla
            string urlAddress = string.Empty;
            // this reads the xml from the given url
            urlAddress = XMLString();        

            // populate dataset from the xml
            DataSet ds = new DataSet();
            ds.Clear();

            // ReadXml with a URL string downloads and parses the document. On any failure the
            // exception is swallowed and ds stays empty, so each later table lookup throws inside
            // its own try and leaves its grid without rows.
            try
            {
                ds.ReadXml(urlAddress);
            }
            catch
            {

            }

            string[] FilterList = new string[10];
            // that contains attribute information;
            if(HttpContext.Current.Session["AttrFilter"] != null)
            {
                string SessionFilter = HttpContext.Current.Session["AttrFilter"].ToString();
                FilterList = SessionFilter.Split(';');
            }

            // None of these grids is added to the page; they serve as in-memory tables whose cell
            // text is read back by row and column position.
            GridView GVProduct = new GridView();
            GridView GVOffer = new GridView();
            GridView GVImage = new GridView();
            GridView GVImage2 = new GridView();
            GridView GVAttribute = new GridView();
            GridView GVAttributeValue = new GridView();
            GridView GVMinMaxPrice = new GridView();
            GridView GVMaxPrice = new GridView();
            GridView GVPrice = new GridView();
            GridView GVOffers = new GridView();
            GridView GVOfferTotals = new GridView();
            GridView GVShipping = new GridView();
            
            // Populate information from the xml string created from shopzilla
            // into the gridview objects that are not visible.            
            
            try
            {
                // The Products node table is bound to GVOffers; its row 0, column 2 is read later
                // as the total product count in list mode, while the Offers node bound next
                // supplies the same figure in offer mode.
                PopulateGVFromXMLFile(GVOffers, ds, "Products", "");  
            }
            catch
            {
            }            

            try
            {
                PopulateGVFromXMLFile(GVOfferTotals, ds, "Offers", "");    
            }
            catch
            {
            }            

            //populate the offers gridview
            try
            {
                // Each bind has its own try so that a node missing from this particular response
                // only leaves that one grid empty instead of stopping the others.
                PopulateGVFromXMLFile(GVOffer, ds, "Offer", "");                           
            }
            catch
            {
            }            

            //populate the product gridview 
            try
            {               
                PopulateGVFromXMLFile(GVProduct, ds, "Product", "");
                
            }
            catch
            {
            }           

            //populate the images gridview            
            try
            {
                PopulateGVFromXMLFile(GVImage, ds, "Images", "");
                // Only 100-pixel images are kept in GVImage2. The image lookups later find a
                // matching row i in GVImage and then read row i of GVImage2, so the two tables
                // must line up row for row.
                PopulateGVFromXMLFile(GVImage2, ds, "Image", "xsize=100");
            }
            catch
            {
            }           
            
            //populate the minprice
            try
            {
                // List mode reads row iTemp+1 of this table for each product, while offer mode
                // reads row 0 for the single product's price range.
                PopulateGVFromXMLFile(GVMinMaxPrice, ds, "minPrice", "");
            }
            catch
            {
            }           

            //populate the maxprice
            try
            {
                PopulateGVFromXMLFile(GVMaxPrice, ds, "maxPrice", "");
            }
            catch
            {
            }           

            //populate the price
            try
            {
                // Read by the same row index as GVOffer, so the nth price is shown beside the nth
                // offer.
                PopulateGVFromXMLFile(GVPrice, ds, "price", "");
            }
            catch
            {
            }           

            try
            {
                 PopulateGVFromXMLFile(GVAttribute, ds, "Attribute", "");
            }
            catch
            {
            }
           

            try
            {
                // Read by offer row index in the offer table, just like the price grid.
                PopulateGVFromXMLFile(GVShipping, ds, "shipAmount", "");
            }
            catch
            {
            }           

            int iTemp = 0;
            //populate attribute values (filters)

            int iProductIDindex;
            int iOfferIDindex;
            try
            {
                // GetColumnIndexByName normally returns -1 instead of throwing. A -1 makes the
                // Cells lookup in the image loops throw, which is caught there and leaves the
                // placeholder image; the fallback of 1 here applies only if the call itself
                // throws.
                iProductIDindex = GetColumnIndexByName(GVImage, "Product_Id");
            }
            catch
            {
                iProductIDindex = 1;
            }
            try
            {
                iOfferIDindex = GetColumnIndexByName(GVImage, "Offer_Id");
            }
            catch
            {
                iOfferIDindex = 1;
            }


             // strTemp collects the entire results HTML, later the pagination HTML and finally the
             // ad text, so its contents are replaced between those stages.
             string strTemp = string.Empty;
             string myImgSrc = string.Empty;
             string myURL = string.Empty;
             string myTitle = string.Empty;
             string myDesc = string.Empty;
             string myMerchantLogo = string.Empty;
             string myMerchnantName = string.Empty;
             string myStock = string.Empty;
             string myConditon = string.Empty;
             string myShipping = string.Empty;
             string myPrice = string.Empty;
             string myLink = string.Empty;
             string mySessionFilter = string.Empty;
             string mySelected = string.Empty;
             string mySelectedCategory = string.Empty;
             string myOffers = string.Empty;
             int i = 0;
             int iImageTextIndex = 0;
             int iOfferIndex = 0;
             string sessionKeyword = string.Empty;
             string myStart = string.Empty;
             
             using OleDbConnection oConn = new OleDbConnection(ConnString.ConnectionString);
             
            // One command object is reused for six scalar queries, each opening and closing the
            // same connection. ExecuteScalar returns null when no row matches, so a missing
            // MetaTags row makes ToString throw and ends the request.
            OleDbCommand cmdOleDbCommand = new OleDbCommand();
            cmdOleDbCommand.CommandType = CommandType.Text;
            cmdOleDbCommand.Connection = oConn;
            
            // These titles, keywords and descriptions are templates; %sitename%, %keyword%,
            // %category% and, for offers, %description% are replaced further down before they are
            // assigned to the page.
            cmdOleDbCommand.CommandText = "SELECT [Title] FROM MetaTags WHERE [Page]='Products'";
            oConn.Open();
            String sProductsTitle = cmdOleDbCommand.ExecuteScalar().ToString();
            oConn.Close();

            cmdOleDbCommand.CommandText = "SELECT [Title] FROM MetaTags WHERE [Page]='Offers'";
            oConn.Open();
            String sOffersTitle = cmdOleDbCommand.ExecuteScalar().ToString();
            oConn.Close();

            cmdOleDbCommand.CommandText = "SELECT [Keyword] FROM MetaTags WHERE [Page]='Products'";
            oConn.Open();
            String sProductsKeyword = cmdOleDbCommand.ExecuteScalar().ToString();
            oConn.Close();

            cmdOleDbCommand.CommandText = "SELECT [Keyword] FROM MetaTags WHERE [Page]='Offers'";
            oConn.Open();
            String sOffersKeyword = cmdOleDbCommand.ExecuteScalar().ToString();
            oConn.Close();

            cmdOleDbCommand.CommandText = "SELECT [Desc] FROM MetaTags WHERE [Page]='Products'";
            oConn.Open();
            String sProductsDesc = cmdOleDbCommand.ExecuteScalar().ToString();
            oConn.Close();

            cmdOleDbCommand.CommandText = "SELECT [Desc] FROM MetaTags WHERE [Page]='Offers'";
            oConn.Open();
            String sOffersDesc = cmdOleDbCommand.ExecuteScalar().ToString();
            oConn.Close();

            HyperLink MyLink = new HyperLink();
            Label MyLabelFilter = new Label();

            // The rule and the Remove Filters link are always written first, ahead of any
            // attribute headings.
            FiltersPlaceHolder.Controls.Add(new LiteralControl("<hr />"));             
            MyLink.Text = "Remove Filters";

            // Filter and Start are saved and cleared so that the Remove Filters link built by
            // MakeFilterLink carries neither an attribute segment nor a paging start, and then
            // restored below.
            if (HttpContext.Current.Session["Filter"] != null)
                mySessionFilter = HttpContext.Current.Session["Filter"].ToString();
            else
                mySessionFilter = "";

            HttpContext.Current.Session["Filter"] = null;
            
            if (HttpContext.Current.Session["Start"] != null)
                myStart = HttpContext.Current.Session["Start"].ToString();
            else
                myStart = "null";

            HttpContext.Current.Session["Start"] = null;

            // The link keeps keyword, product, category, brand, merchant, prices, offers and sort,
            // and drops only the attribute filter and paging.
            MyLink.NavigateUrl = MakeFilterLink(HttpContext.Current.Session["Keyword"].ToString());

            // With no attribute filter there is nothing to remove, so the link is disabled and the
            // filter summary label is emptied.
            if (HttpContext.Current.Session["AttrFilter"] == null)
            {
                MyLink.Enabled = false;
                try
                {                    
                    AllFiltersLabel.Text = "";                    
                    AllFiltersLabel.Enabled = false;
                }
                catch
                {
                }
            }           

            FiltersPlaceHolder.Controls.Add(MyLink);

            // Filter is restored only when it was non-empty, so an empty saved value leaves the
            // key null.
            if(mySessionFilter != "")
                HttpContext.Current.Session["Filter"] = mySessionFilter;

            if (myStart != "null")
                HttpContext.Current.Session["Start"] = myStart;
            else
                HttpContext.Current.Session["Start"] = null;
                                      

            // For each attribute row, column 0 is the display name and column 2 the attribute id
            // used in filter strings; column 1 selects that attribute's rows in the AttributeValue
            // table.
            for (iTemp = 0; iTemp < GVAttribute.Rows.Count; iTemp++)
            {
                // This bind is outside any try; because RowFilter is set on the table's shared
                // DefaultView, each pass replaces the previous attribute's filter.
                PopulateGVFromXMLFile(GVAttributeValue, ds, "AttributeValue", "AttributeValues_Id=0" + GVAttribute.Rows[iTemp].Cells[1].Text);
                FiltersPlaceHolder.Controls.Add(new LiteralControl("<br />"));
                FiltersPlaceHolder.Controls.Add(new LiteralControl("<hr />"));

                MyLabelFilter = new Label();
                MyLabelFilter.Text = GVAttribute.Rows[iTemp].Cells[0].Text;
                MyLabelFilter.Font.Bold = true;

                FiltersPlaceHolder.Controls.Add(MyLabelFilter);
                FiltersPlaceHolder.Controls.Add(new LiteralControl("<br />"));                
                FiltersPlaceHolder.Controls.Add(new LiteralControl("<br />"));
                

                // Every value of the current attribute becomes one link whose URL adds that
                // attribute and value to the existing filter.
                for (int j = 0; j < GVAttributeValue.Rows.Count; j++)
                {

                    if (HttpContext.Current.Session["AttrFilter"] != null)
                    {
                        String SessionFilterTemp = HttpContext.Current.Session["AttrFilter"].ToString();

                        // Converts the stored filter into the URL form and appends the new pair.
                        // Example: AttrFilter "12:34", attribute 56, value 78 gives Filter
                        // "12-34_56-78".
                        SessionFilterTemp = SessionFilterTemp.Replace(':', '-');
                        SessionFilterTemp = SessionFilterTemp.Replace(';', '_');

                        HttpContext.Current.Session["Filter"] = SessionFilterTemp + "_" + GVAttribute.Rows[iTemp].Cells[2].Text + "-" + GVAttributeValue.Rows[j].Cells[2].Text; 
                    }
                    else
                    {
                        // With no prior filter the link carries only the new pair, for example
                        // "56-78".
                        HttpContext.Current.Session["Filter"] = GVAttribute.Rows[iTemp].Cells[2].Text + "-" + GVAttributeValue.Rows[j].Cells[2].Text; 
                    }
                    if (HttpContext.Current.Session["Keyword"] != null)
                        sessionKeyword = HttpContext.Current.Session["Keyword"].ToString();
                    else
                        sessionKeyword = "";
					
					//removes paging
					if (HttpContext.Current.Session["Start"] != null)
						myStart = HttpContext.Current.Session["Start"].ToString();
					else
						myStart = "null";

					// Start is cleared so that applying a filter leads back to the first page of
					// results, and it is restored right after the link is built.
					HttpContext.Current.Session["Start"] = null;
					
                    // MakeFilterLink puts Session Filter into the ~at~ segment, so the value set
                    // just above decides this link's target.
                    myLink = MakeFilterLink(sessionKeyword);

					if (myStart != "null")
						HttpContext.Current.Session["Start"] = myStart;
					else
						HttpContext.Current.Session["Start"] = null;
                    // A fresh HyperLink is needed for each value because a control instance can be
                    // added to the placeholder only once.
                    MyLink = new HyperLink();

                    MyLink.Text = GVAttributeValue.Rows[j].Cells[0].Text;
                    MyLink.NavigateUrl = myLink;

                    try
                    {
                        // A value counts as already applied when "attribute:value" appears
                        // anywhere in the raw AttrFilter. When AttrFilter is null, ToString
                        // throws, the catch skips this block and the link stays enabled.
                        if (HttpContext.Current.Session["AttrFilter"].ToString().Contains(GVAttribute.Rows[iTemp].Cells[2].Text
                            + ":" + GVAttributeValue.Rows[j].Cells[2].Text))
                        {
                            MyLink.Enabled = false;
                            AllFiltersLabel.Enabled = true;

                            // The first applied value gets the "Filters: " prefix and later ones
                            // are comma-separated, e.g. "Filters: Red, Large".
                            if (AllFiltersLabel.Text == "")
                            {
                                AllFiltersLabel.Text += "Filters: " +  GVAttributeValue.Rows[j].Cells[0].Text;
                            }
                            else
                            {
                                AllFiltersLabel.Text += ", "  + GVAttributeValue.Rows[j].Cells[0].Text;
                            }
                        }
                    }
                    catch
                    {
                    }           
                    
                    FiltersPlaceHolder.Controls.Add(MyLink);
                    FiltersPlaceHolder.Controls.Add(new LiteralControl("<br />"));

                }

            }


            myImgSrc = "images/noimage_100x100.jpg";            


            // Selects the mode. A null Offers or the exact string "false" renders the product
            // list; any other value renders the offer comparison for one product.
            if(HttpContext.Current.Session["Offers"] == null || HttpContext.Current.Session["Offers"].ToString() == "false")
            {

                // Start of offers not set
                try
                {
                    // The whole list-mode rendering is in one try. If the total is missing, or
                    // anything below throws, the catch replaces all HTML built so far with the
                    // not-found message.
                    HttpContext.Current.Session["TotalProducts"] = GVOffers.Rows[0].Cells[2].Text;

                    sessionKeyword = HttpContext.Current.Session["Keyword"].ToString().ToLower();
                    // Lower-casing first makes ToTitleCase capitalise each word consistently, e.g.
                    // "DIGITAL camera" becomes "Digital Camera"; the result is HTML-encoded before
                    // it reaches the label.
                    sessionKeyword = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(sessionKeyword);
                    strTemp = HttpUtility.HtmlEncode(sessionKeyword) + ":  " + GVOffers.Rows[0].Cells[2].Text + " Products";
                    BodyTotalResultsLabel.Text = strTemp;

                    // This code is used for when a keyword is entered and multiple products are returned
                    strTemp = "";
                    myImgSrc = "images/noimage_100x100.jpg";

                    // The column positions are looked up once and reused for every row of the
                    // loops below.
                    iOfferIndex = GetColumnIndexByName(GVOffer, "Offer_Id");
                    iImageTextIndex = GetColumnIndexByName(GVImage2, "Image_Text");

                    // This first loop renders offer rows, which the feed may return next to
                    // products for a keyword search.
                    for (iTemp = 0; iTemp < GVOffer.Rows.Count; iTemp++)
                    {
                        myImgSrc = "images/noimage_100x100.jpg";
                        //this loops through the offers matching their imagetext from the image records
                        //using the productIDindex and the iTemp as the indexer so we match up the correct image
                        //with the correct product
                        try
                        {
                            // A linear scan over the images for each offer, stopping at the first
                            // image whose Offer_Id matches this offer's id.
                            for (i = 0; i < GVImage.Rows.Count; i++)
                            {
                                if (GVOffer.Rows[iTemp].Cells[iOfferIndex].Text == GVImage.Rows[i].Cells[iOfferIDindex].Text)
                                {
                                    myImgSrc = GVImage2.Rows[i].Cells[iImageTextIndex].Text;                                  
                                    break;

                                }
                            }
                        }
                        catch
                        {
                            myImgSrc = "images/noimage_100x100.jpg";
                        }
                        if (GVImage.Rows.Count == 0 && GVImage.Rows.Count == 0)
                            myImgSrc = "images/noimage_100x100.jpg";

                        try
                        {
                            // Each field is looked up by header name; a missing column gives index
                            // -1, the Cells lookup throws and the field becomes empty.
                            myURL = GVOffer.Rows[iTemp].Cells[GetColumnIndexByName(GVOffer, "url")].Text;
                        }
                        catch
                        {
                            myURL = "";
                        }

                        try
                        {
                            myTitle = GVOffer.Rows[iTemp].Cells[GetColumnIndexByName(GVOffer, "title")].Text;
                        }
                        catch
                        {
                            myTitle = "";
                        }

                        try
                        {
                            myDesc = GVOffer.Rows[iTemp].Cells[GetColumnIndexByName(GVOffer, "description")].Text;
                        }
                        catch
                        {
                            myDesc = "";
                        }


                        try
                        {
                            myPrice = GVPrice.Rows[iTemp].Cells[1].Text;
                        }
                        catch
                        {
                            myPrice = "";
                        }

                        // Replace the shopzilla redirect link in the existing link
                        myURL = myURL.Replace(GlobalDef.RedirectUrlLink, GlobalDef.ReplacementRedirectUrlLink);

                        // Each offer is a standalone 850-pixel table with two rows: the image
                        // spans both, the first row holds the title link and buy button, the
                        // second the description and price.
                        strTemp += "<table width='850'>";
                        strTemp += "<tr>";
                        strTemp += "<td width='100' rowspan='2' style='table-layout: fixed; border: thin dotted #000080'>" + "<img src=" + myImgSrc + " width='100' height='100'</td>";
                        strTemp += "<td width='650' style='border-style: dotted dotted none dotted; border-width: thin; border-color: #000080; table-layout: fixed; '>" +
                            "<a href='" + myURL + "' target='_blank'>" + myTitle + "</a></td>";
                        strTemp += "<td width='100' style='border-width: thin; border-color: #000080; table-layout: fixed; border-top-style: dotted; border-right-style: dotted; border-bottom-style: noe; border-left-style: dotted;'>" +
                                "<a href='" + myURL + "' target='_blank'><img src='images/Icons/buy-now.png' width='100' height='40'></a></td>";
                        strTemp += "</tr>";
                        strTemp += "<tr>";
                        strTemp += "<td width='650' style='border-style: none dotted dotted dotted; border-width: thin; border-color: #000080; table-layout: fixed; '>" + myDesc + "</td>";
                        strTemp += "<td width='100' style='border-style: none dotted dotted dotted; border-width: thin; border-color: #000080; table-layout: fixed; '><strong>" +
                             "<a href=" + myURL + ">" + myPrice + "</a></strong></td> ";
                        strTemp += "</tr></table>";

                    }

                    // this is for when a product is clicked and all the offers need to show
                    int iProductIndex = GetColumnIndexByName(GVProduct, "Product_Id");
                    iImageTextIndex = GetColumnIndexByName(GVImage2, "Image_Text");
                    for (iTemp = 0; iTemp < GVProduct.Rows.Count; iTemp++)
                    {
                        myImgSrc = "images/noimage_100x100.jpg";
                        //this loops through the products matching their imagetext from the image records
                        //using the productIDindex and the iTemp as the indexer so we match up the correct image
                        //with the correct product
                        try
                        {
                            for (i = 0; i < GVImage.Rows.Count; i++)
                            {
                                // Same image pairing as for offers, but matched on Product_Id
                                // against the Product_Id column of the Images table.
                                if (GVProduct.Rows[iTemp].Cells[iProductIndex].Text == GVImage.Rows[i].Cells[iProductIDindex].Text)
                                {
                                    myImgSrc = GVImage2.Rows[i].Cells[iImageTextIndex].Text;
                                    break;
                                }
                            }
                        }
                        catch
                        {
                            myImgSrc = "images/noimage_100x100.jpg";
                        }

                        if (GVImage.Rows.Count == 0 && GVImage.Rows.Count == 0)
                            myImgSrc = "images/noimage_100x100.jpg";

                        strTemp += "<table width='850'>";
                        strTemp += "<tr>";
                        strTemp += "<td width='100' rowspan='2' style='table-layout: fixed; border: thin dotted #000080'>" + "<img src=" + myImgSrc + " width='100' height='100'</td>";

                        // Product, Category, Offers and Start are saved, replaced with this row's
                        // values plus Offers "true" and no Start, used by MakeLink, and then
                        // restored. The string "null" marks a key that was absent so it can be set
                        // back to null.
                        if (HttpContext.Current.Session["Product"] != null)
                            mySelected = HttpContext.Current.Session["Product"].ToString();
                        else
                            mySelected = "null";
                        HttpContext.Current.Session["Product"] = GVProduct.Rows[iTemp].Cells[GetColumnIndexByName(GVProduct, "id")].Text;

                        //this is temp to remove the category filter
                        if (HttpContext.Current.Session["Category"] != null)
                            mySelectedCategory = HttpContext.Current.Session["Category"].ToString();
                        else
                            mySelectedCategory = "null";
                        HttpContext.Current.Session["Category"] = GVProduct.Rows[iTemp].Cells[GetColumnIndexByName(GVProduct, "categoryId")].Text;

                        if (HttpContext.Current.Session["Offers"] != null)
                            myOffers = HttpContext.Current.Session["Offers"].ToString();
                        else
                            myOffers = "null";
                        HttpContext.Current.Session["Offers"] = "true";

                        if (HttpContext.Current.Session["Start"] != null)
                            myStart = HttpContext.Current.Session["Start"].ToString();
                        else
                            myStart = "null";

                        HttpContext.Current.Session["Start"] = null;


                        // The product row's first column becomes the keyword slug of the link, and
                        // the temporary session values add its ~pr~, ~ca~ and ~of~1 segments.
                        myLink = MakeLink(GVProduct.Rows[iTemp].Cells[0].Text);

                        if (mySelected == "null")
                            HttpContext.Current.Session["Product"] = null;
                        else
                            HttpContext.Current.Session["Product"] = mySelected;

                        if (mySelectedCategory == "null")
                            HttpContext.Current.Session["Category"] = null;
                        else
                            HttpContext.Current.Session["Category"] = mySelectedCategory;

                        if (myOffers == "null")
                            HttpContext.Current.Session["Offers"] = null;
                        else
                            HttpContext.Current.Session["Offers"] = myOffers;

                        if (myStart == "null")
                            HttpContext.Current.Session["Start"] = null;
                        else
                            HttpContext.Current.Session["Start"] = myStart;

                         try
                        {
                            myTitle = GVProduct.Rows[iTemp].Cells[GetColumnIndexByName(GVProduct, "title")].Text;
                        }
                        catch
                        {
                            myTitle = "";
                        }

                        try
                        {
                            myDesc = GVProduct.Rows[iTemp].Cells[GetColumnIndexByName(GVProduct, "description")].Text;
                        }
                        catch
                        {
                            myDesc = "";
                        }
                        // The link is attribute-encoded because it is built from session values
                        // and feed text.
                        strTemp += "<td width='650' style='border-style: dotted dotted none dotted; border-width: thin; border-color: #000080; table-layout: fixed; '>" + "<a href='" + HttpUtility.HtmlAttributeEncode(myLink) + "'>" + myTitle + "</a></td>";

                        strTemp += "<td width='100' style='border-width: thin; border-color: #000080; table-layout: fixed; border-top-style: dotted; border-right-style: dotted; border-bottom-style: noe; border-left-style: dotted;'>" +
                                    "<a href='" + HttpUtility.HtmlAttributeEncode(myLink) + "'><img src='images/Icons/compare-btn.png' width='100' height='40'></a></td>";
                        strTemp += "</tr>";
                        strTemp += "<tr>";
                        strTemp += "<td width='650' style='border-style: none dotted dotted dotted; border-width: thin; border-color: #000080; table-layout: fixed; '>" + myDesc + "</td>";
                        try
                        {
                            // Product iTemp is paired with row iTemp+1 of the minPrice and
                            // maxPrice tables, skipping row 0; a missing row leaves that end of
                            // the range empty.
                            myPrice = GVMinMaxPrice.Rows[iTemp + 1].Cells[1].Text;
                        }
                        catch
                        {
                            myPrice = "";
                        }
                        strTemp += "<td width='100' style='border-style: none dotted dotted dotted; border-width: thin; border-color: #000080; table-layout: fixed; '><strong>" +
                             "<a href='" + HttpUtility.HtmlAttributeEncode(myLink) + "'>" + myPrice + " to ";


                        try
                        {
                            myPrice = GVMaxPrice.Rows[iTemp + 1].Cells[1].Text;
                        }
                        catch
                        {
                            myPrice = "";
                        }

                        strTemp += myPrice + "</a></strong></td>";
                        strTemp += "</tr></table>";

                        //Set the title, keyword, description data dynamically.
                        // TITLE //
                        sProductsTitle = sProductsTitle.Replace("%sitename%", GlobalDef.WebSiteName);
                        sessionKeyword = HttpContext.Current.Session["Keyword"].ToString();
                        // Dashes in the keyword are turned back into spaces for display, e.g.
                        // "digital-camera" becomes "digital camera".
                        sessionKeyword = sessionKeyword.Replace("-", " ");
                        // %category% is filled with the keyword, not a category name, and only
                        // when a category is in the session; otherwise the placeholder remains in
                        // the text.
                        if (HttpContext.Current.Session["Category"] != null)
                            sProductsTitle = sProductsTitle.Replace("%category%", sessionKeyword);
                        sProductsTitle = sProductsTitle.Replace("%keyword%", sessionKeyword);

                        // DESCRIPTION		// 		CATEGORY
                        if (HttpContext.Current.Session["Category"] != null)
                            sProductsDesc = sProductsDesc.Replace("%category%", sessionKeyword);
                        sProductsDesc = sProductsDesc.Replace("%sitename%", GlobalDef.WebSiteName);
                        sProductsDesc = sProductsDesc.Replace("%keyword%", sessionKeyword);

                        // KEYWORDS
                        if (HttpContext.Current.Session["Category"] != null)
                            sProductsKeyword = sProductsKeyword.Replace("%category%", sessionKeyword);
                        sProductsKeyword = sProductsKeyword.Replace("%sitename%", GlobalDef.WebSiteName);
                        sProductsKeyword = sProductsKeyword.Replace("%keyword%", sessionKeyword);

                        this.Page.Title = sProductsTitle;
                        this.Page.MetaDescription = sProductsDesc;
                        this.Page.MetaKeywords = sProductsKeyword;

                    }
                }
                catch
                {
                    // Clearing the total makes the pagination block throw on conversion and render
                    // nothing.
                    HttpContext.Current.Session["TotalProducts"] = null;
                    strTemp = "<strong><h1>No product found with the keyword string: " + HttpUtility.HtmlEncode(HttpContext.Current.Session["Keyword"].ToString()) + "</h1></strong>";
                }
                // End of offers not set
            }
            else
            {
                //this is for when a product is clicked and all the offers need to show

                // Start of offers are set

                FiltersPanel.Visible = false;
                // Offer mode shows one product, so the attribute filters and their header are
                // hidden.
                FiltersHeaderPanel.Visible = false;

                
                // Unlike list mode, this is outside any try, so a response without an Offers table
                // ends the request with an exception.
                HttpContext.Current.Session["TotalProducts"] = GVOfferTotals.Rows[0].Cells[2].Text;

                sessionKeyword = HttpContext.Current.Session["Keyword"].ToString().ToLower();
                sessionKeyword = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(sessionKeyword);
                BodyTotalResultsLabel.Text = HttpUtility.HtmlEncode(sessionKeyword);

                
                // Scans the raw Image table for the first row whose first column reads 160 and
                // uses its third column as the large picture; otherwise the 160x160 placeholder
                // stays.
                myImgSrc = "images/noimage_160x160.jpg";
                foreach (DataRow dr in ds.Tables["Image"].Rows)
                {
                    if (dr[0].ToString() == "160")
                    {
                        myImgSrc = dr[2].ToString();
                        break;
                    }
                }

                
                try
                {
                    myTitle = GVProduct.Rows[0].Cells[GetColumnIndexByName(GVProduct, "title")].Text;
                }
                catch
                {
                    myTitle = "";
                }
                try
                {
                    myDesc = GVProduct.Rows[0].Cells[GetColumnIndexByName(GVProduct, "description")].Text;
                }
                catch
                {
                    myDesc = "";
                }
                try
                {                    
                    // The manufacturer value is stored in the merchant-name variable, which the
                    // offer loop later reuses for each store's name.
                    myMerchnantName = GVProduct.Rows[0].Cells[GetColumnIndexByName(GVProduct, "manufacturer")].Text;
                }
                catch
                {
                    myMerchnantName = "";
                }

                // The offer templates always replace %category% with the keyword and, unlike the
                // list mode, also accept %description% with the product's short description.
                sOffersTitle = sOffersTitle.Replace("%sitename%", GlobalDef.WebSiteName);
                sessionKeyword = HttpContext.Current.Session["Keyword"].ToString();
                sessionKeyword = sessionKeyword.Replace("-", " ");
                sOffersTitle = sOffersTitle.Replace("%keyword%", sessionKeyword);
                sOffersTitle = sOffersTitle.Replace("%category%", sessionKeyword);

                sOffersDesc = sOffersDesc.Replace("%category%", sessionKeyword);
                sOffersDesc = sOffersDesc.Replace("%description%", myDesc);
                sOffersDesc = sOffersDesc.Replace("%sitename%", GlobalDef.WebSiteName);
                sOffersDesc = sOffersDesc.Replace("%keyword%", sessionKeyword);

                sOffersKeyword = sOffersKeyword.Replace("%category%", sessionKeyword);
                sOffersKeyword = sOffersKeyword.Replace("%sitename%", GlobalDef.WebSiteName);
                sOffersKeyword = sOffersKeyword.Replace("%keyword%", sessionKeyword);

                this.Page.Title = sOffersTitle;
                this.Page.MetaDescription = sOffersDesc;
                this.Page.MetaKeywords = sOffersKeyword;


                //print out product details table
                strTemp += "<table width='850'>";
                strTemp += "<tr>";
                strTemp += "<td align='center' valign='middle' width='250' style='table-layout: fixed'>" + "<img src=" + myImgSrc + " width='160' height='160'</td>";
                strTemp += "<td align='left' valign='middle'  width='600' style='table-layout: fixed'>";
                strTemp += "<h3><strong>" + myTitle + "</h3></strong>";
                strTemp += myDesc + "<br /><br />";                
                strTemp += "Manufacturer: " + myMerchnantName + "<br />";
                try
                {
                    // Row 0 holds the product's lowest price; it is saved in mySelected so offers
                    // with exactly that price text can be flagged in the table below.
                    myPrice = GVMinMaxPrice.Rows[0].Cells[1].Text;
                }
                catch
                {
                    myPrice = "";
                }

                mySelected = myPrice;

                strTemp += "Prices from " + myPrice + " to ";

                try
                {
                    myPrice = GVMaxPrice.Rows[0].Cells[1].Text;
                }
                catch
                {
                    myPrice = "";
                }
                strTemp += myPrice + "</td>";
                strTemp += "</tr>";

                
                strTemp += "<tr>";
                strTemp += "<td align='left' valign='middle'  width='850' style='table-layout: fixed' colspan='2'>";
                try
                {
                    // If the longDescription column is missing, the lookup throws before the
                    // concatenation, so the Description heading is omitted too.
                    strTemp += "<strong> Description:</strong><br />" + GVProduct.Rows[0].Cells[GetColumnIndexByName(GVProduct, "longDescription")].Text;
                }
                catch
                {
                }

                strTemp += "</td>";

                strTemp += "</tr>";
                strTemp += "</table>";

                // Column positions are refreshed for the offer rows that follow.
                myImgSrc = "images/noimage_100x100.jpg";
                iOfferIndex = GetColumnIndexByName(GVOffer, "Offer_Id");
                iImageTextIndex = GetColumnIndexByName(GVImage2, "Image_Text");

                // Header row of the offer table; each offer adds one row with image, store logo
                // and name, stock, condition, shipping, price and buy button.
                strTemp += "<table width='850' border: thin groove #000080'>";
                strTemp += "<tr>";
                strTemp += "<td width='100' style='table-layout: fixed; border: thin groove #000080'>  </td>";
                strTemp += "<td width='220' style='table-layout: fixed; border: thin groove #000080'><h4><strong> Store </strong></h4></td>";
                strTemp += "<td width='110' style='table-layout: fixed; border: thin groove #000080'><h4><strong> Stock </strong></h4</td>";
                strTemp += "<td width='110' style='table-layout: fixed; border: thin groove #000080'><h4><strong> Condition </strong></h4</td>";
                strTemp += "<td width='110' style='table-layout: fixed; border: thin groove #000080'><h4><strong> Shipping fee </strong></h4</td>";
                strTemp += "<td width='100' style='table-layout: fixed; border: thin groove #000080'><h4><strong> Price </strong></h4</td> ";
                strTemp += "<td width='100' style='table-layout: fixed; border: thin groove #000080'><h4><strong>  </td>";
                strTemp += "</tr>";

                for (iTemp = 0; iTemp < GVOffer.Rows.Count; iTemp++)
                {
                    myImgSrc = "images/noimage_100x100.jpg";
                    //this loops through the offers matching their imagetext from the image records
                    //using the productIDindex and the iTemp as the indexer so we match up the correct image
                    //with the correct product
                    try
                    {
                        // Same offer-to-image pairing as in list mode.
                        for (i = 0; i < GVImage.Rows.Count; i++)
                        {
                            if (GVOffer.Rows[iTemp].Cells[iOfferIndex].Text == GVImage.Rows[i].Cells[iOfferIDindex].Text)
                            {
                                myImgSrc = GVImage2.Rows[i].Cells[iImageTextIndex].Text;
                                break;

                            }
                        }
                    }
                    catch
                    {
                        myImgSrc = "images/noimage_100x100.jpg";
                    }
                    if (GVImage.Rows.Count == 0 && GVImage.Rows.Count == 0)
                        myImgSrc = "images/noimage_100x100.jpg";

                    try
                    {
                        myURL = GVOffer.Rows[iTemp].Cells[GetColumnIndexByName(GVOffer, "url")].Text;
                    }
                    catch
                    {
                        myURL = "";
                    }

                    try
                    {
                        myTitle = GVOffer.Rows[iTemp].Cells[GetColumnIndexByName(GVOffer, "title")].Text;
                    }
                    catch
                    {
                        myTitle = "";
                    }

                    try
                    {
                        // The placeholder logo is used only when the column lookup throws, not
                        // when the feed supplies an empty value.
                        myMerchantLogo = GVOffer.Rows[iTemp].Cells[GetColumnIndexByName(GVOffer, "merchantLogoUrl")].Text;
                    }
                    catch
                    {
                        myMerchantLogo = "images/noimage_110x28.jpg";
                    }
                    try
                    {
                        myMerchnantName = GVOffer.Rows[iTemp].Cells[GetColumnIndexByName(GVOffer, "merchantName")].Text;
                    }
                    catch
                    {
                        myMerchnantName = "";
                    }
                    try
                    {
                        myStock = GVOffer.Rows[iTemp].Cells[GetColumnIndexByName(GVOffer, "stock")].Text;
                    }
                    catch
                    {
                        myStock = "";
                    }

                    try
                    {
                        myConditon = GVOffer.Rows[iTemp].Cells[GetColumnIndexByName(GVOffer, "condition")].Text;
                    }
                    catch
                    {
                        myConditon = "";
                    }
                    try
                    {
                        // Shipping is paired with the offer by row index, so the nth shipAmount
                        // row belongs to the nth offer.
                        myShipping = GVShipping.Rows[iTemp].Cells[1].Text;
                        
                    }
                    catch
                    {
                        myShipping = "";
                    }
                    try
                    {
                        myPrice = GVPrice.Rows[iTemp].Cells[1].Text;
                        // An exact text match with the minimum price marks the offer, e.g. min
                        // "19.99" and price "19.99" give "**19.99**(cheapest)"; equal prices are
                        // all marked.
                        if(mySelected == myPrice)
                            myPrice = "**" + myPrice + "**(cheapest)";
                    }
                    catch
                    {
                        myPrice = "";
                    }

                    // Replace the shopzilla redirect link in the existing link
                    myURL = myURL.Replace(GlobalDef.RedirectUrlLink, GlobalDef.ReplacementRedirectUrlLink);

                    strTemp += "<tr>";
                    strTemp += "<td width='100' style='table-layout: fixed; border: thin dotted #000080'>" + "<img src=" + myImgSrc + " width='100' height='100'</td>";
                    strTemp += "<td width='220' style='table-layout: fixed; border: thin dotted #000080'>" + "<img src=" + myMerchantLogo + "><br/><br/>" +
                        "<strong><a href='" + myURL + "' target='_blank'>" + myMerchnantName + "</a></strong></td>";

                    strTemp += "<td width='110' style='table-layout: fixed; border: thin dotted #000080'>" + myStock + "</td>";
                    strTemp += "<td width='110' style='table-layout: fixed; border: thin dotted #000080'>" + myConditon+ "</td>";
                    strTemp += "<td width='110' style='table-layout: fixed; border: thin dotted #000080'>" + myShipping + "</td>";
                    
                    strTemp += "<td width='100' style='table-layout: fixed; border: thin dotted #000080'>" +
                         "<strong><a href='" + myURL + "' target='_blank'>" + myPrice  + "</a></strong></td> ";
                    strTemp += "<td width='100' style='table-layout: fixed; border: thin dotted #000080'>" +
                             "<a href='" + myURL + "' target='_blank'><img src='images/Icons/buy-now.png' width='100' height='40'></a></td>";
                    strTemp += "</tr>";
                }
                strTemp += "</table>";
            }

            // The parameterless HtmlGenericControl renders as a span, and InnerHtml is written out
            // without encoding.
            HtmlGenericControl ResultsHtmlGeneric = new HtmlGenericControl();
            ResultsHtmlGeneric.InnerHtml = strTemp;
            ProductsPlaceHolder.Controls.Add(ResultsHtmlGeneric);


            // This makes pagination
            try
            {
                String totalResultsLink1;
                String totalResultsLink2;
                String totalResultsLink3;
                String totalResultsLink4;
                int iStartNum = 0;
                int iCountRecords= 0;
                int iProductCount = 0;
                int iPages = 0;
                iProductCount = Convert.ToInt32(HttpContext.Current.Session["TotalProducts"].ToString());
				
				    // A missing Start means the first page; starts are 1-based item positions, not
				    // page numbers.
				    if(HttpContext.Current.Session["Start"] == null)
					    HttpContext.Current.Session["Start"] = "1";

				iStartNum = Convert.ToInt32(HttpContext.Current.Session["Start"].ToString());
                iCountRecords = Convert.ToInt16(HttpContext.Current.Session["Results"].ToString());

				// Next link: start plus page size while inside the total, otherwise the last page
				// start. Example with 95 products, 20 per page, start 1: next start 21.
				if(iStartNum + iCountRecords < iProductCount)
						HttpContext.Current.Session["Start"] = (iStartNum + iCountRecords).ToString();
				else
				{
					// Last page start is total minus page size plus one, e.g. 95 - 20 + 1 = 76.
					// When the total fits in one page (15 products gives -4), the current start is
					// kept.
					if(iProductCount - iCountRecords + 1 > 1)
						HttpContext.Current.Session["Start"] = (iProductCount - iCountRecords + 1).ToString();
					else
						HttpContext.Current.Session["Start"] = (iStartNum).ToString();

				}
				//Forward - Start + 20
                totalResultsLink1 = MakeLink(HttpContext.Current.Session["Keyword"].ToString());
				
				// Previous link steps back one page size, but not below 1; from start 1 or 20 it
				// goes to 1.
				if(iStartNum > iCountRecords)
						HttpContext.Current.Session["Start"] = (iStartNum - iCountRecords).ToString();
				else
					HttpContext.Current.Session["Start"] = "1";
				//Back one page - Start - 20
                totalResultsLink2 = MakeLink(HttpContext.Current.Session["Keyword"].ToString());
				
				if(iProductCount - iCountRecords + 1 > 1)
						HttpContext.Current.Session["Start"] = (iProductCount - iCountRecords + 1).ToString();
				else
					HttpContext.Current.Session["Start"] = (iStartNum).ToString();
				//Last Page
                totalResultsLink3 = MakeLink(HttpContext.Current.Session["Keyword"].ToString());
				
				// First page always starts at 1.
				HttpContext.Current.Session["Start"] = "1";
				//First Page
				totalResultsLink4 = MakeLink(HttpContext.Current.Session["Keyword"].ToString());
				
				// Puts the current start back so later link building and the sort handler see the
				// current page; it is stored as an int rather than a string.
				HttpContext.Current.Session["Start"] = iStartNum;
                
				strTemp = "<br />";
                strTemp += "<a href='" + HttpUtility.HtmlAttributeEncode(totalResultsLink4) + "'><img src=images/Pagination/paginationFirst.gif></a>" + "&#32;";
                strTemp += "<a href='" + HttpUtility.HtmlAttributeEncode(totalResultsLink2) + "'><img src=images/Pagination/paginationPrevious.gif></a>" + "&#32;";
                strTemp += "<a href='" + HttpUtility.HtmlAttributeEncode(totalResultsLink1) + "'><img src=images/Pagination/paginationNext.gif></a>" + "&#32;";
                strTemp += "<a href='" + HttpUtility.HtmlAttributeEncode(totalResultsLink3) + "'><img src=images/Pagination/paginationLast.gif></a>" + "&#32;";
				// Integer ceiling division: (95 + 20 - 1) / 20 = 5 pages. A zero total gives 0,
				// which is raised to 1 so the counter never shows "of 0".
				iPages = Convert.ToInt32((iProductCount + iCountRecords - 1) / iCountRecords);
				if(iPages == 0)
					iPages = 1;
                // The current page comes from the start position: start 21 with 20 per page gives
                // 21 / 20 + 1 = 2.
                strTemp += "&nbsp;&nbsp;&nbsp;&nbsp;Page&nbsp;&nbsp;" + (Convert.ToInt32(iStartNum / iCountRecords) + 1).ToString() + "&nbsp;&nbsp;of&nbsp;&nbsp;" + iPages.ToString() + "&nbsp;&nbsp;Pages";

                HtmlGenericControl PagesHtmlControleller = new HtmlGenericControl();
                PagesHtmlControleller.InnerHtml = strTemp;
                BodyFooterPlaceHolder.Controls.Add(PagesHtmlControleller);
            }
            catch
            {
            }

            // This adds an ad to the right of the results panel
            HtmlGenericControl RightPanelHtmlGeneric = new HtmlGenericControl();
            // The path is resolved relative to the page, and the file contents are injected as
            // HTML unchanged; a missing file throws here and the request fails.
            string findPath = Server.MapPath("Ads/rightpanelad.txt");
            StreamReader rd = File.OpenText(findPath);
            strTemp = rd.ReadToEnd();
            rd.Close();
            RightPanelHtmlGeneric.InnerHtml = strTemp; 

            AdsPlaceHolder.Controls.Add(RightPanelHtmlGeneric);
        }

        //populates the rows into the gridview based on the data given from the xml string
        protected void PopulateGVFromXMLFile(GridView GV, DataSet ds, String xnode, String filtertext)
        {
            DataView vwDV = new DataView();
            // DefaultView is shared by every user of the table, so a RowFilter set here persists;
            // a later call with an empty filtertext leaves any earlier filter on the same table in
            // place.
            vwDV = ds.Tables[xnode].DefaultView;
            if (filtertext != "")
            {
                // filtertext uses DataView RowFilter expression syntax, such as "xsize=100".
                vwDV.RowFilter = filtertext;
            }
            GV.DataSource = vwDV;
            GV.DataBind();
        }

        /// <summary>
        /// Builds the catalog request URL from configured base parts plus session values. It must
        /// run after Page_Load has copied the query string into the session.
        /// </summary>
        public static string XMLString()
        {
            string urlAddress;
            urlAddress = GlobalDef.ShopzillaCatalog + GlobalDef.ShopzillaProductCatalog +
                        GlobalDef.ShopzillaAPIKey + "&publisherId=" + GlobalDef.ShopzillaPublisherID;
            
            // Remove the dash "-" placeholders in the Keyword to add to the query string.
            string sKeyword = HttpContext.Current.Session["Keyword"].ToString();
            // Keywords arrive with dashes in place of spaces; they are restored and escaped, so
            // "digital-camera" is sent as "digital%20camera".
            sKeyword = sKeyword.Replace('-', ' ');
            urlAddress = urlAddress + "&keyword=" + Uri.EscapeDataString(sKeyword);
            
            try
            {
                // The product id and offer count are sent only in offer mode, which needs both
                // Offers equal to "true" and a Product in the session.
                if (HttpContext.Current.Session["Offers"] != null)
                {
                    if(HttpContext.Current.Session["Offers"].ToString() == "true")
                    {
                        if (HttpContext.Current.Session["Product"] != null)
                        {
                            urlAddress = urlAddress + "&productId=" + Uri.EscapeDataString(HttpContext.Current.Session["Product"].ToString());
                            urlAddress = urlAddress + "&resultsOffers=" + Uri.EscapeDataString(HttpContext.Current.Session["Results"].ToString());
                        }
                    }
                }

                if (HttpContext.Current.Session["Category"] != null)
                {
                    urlAddress = urlAddress + "&categoryId=" + Uri.EscapeDataString(HttpContext.Current.Session["Category"].ToString());
                }

                if (HttpContext.Current.Session["Merchant"] != null)
                {
                    urlAddress = urlAddress + "&merchantId=" + Uri.EscapeDataString(HttpContext.Current.Session["Merchant"].ToString());
                }

                if (HttpContext.Current.Session["MinPrice"] != null)
                {
                    urlAddress = urlAddress + "&minPrice=" + Uri.EscapeDataString(HttpContext.Current.Session["MinPrice"].ToString());
                }

                if (HttpContext.Current.Session["MaxPrice"] != null)
                {
                    urlAddress = urlAddress + "&maxPrice=" + Uri.EscapeDataString(HttpContext.Current.Session["MaxPrice"].ToString());
                }

                // Unlike the product id, offersOnly is appended for any non-null Offers value,
                // including "false".
                if (HttpContext.Current.Session["Offers"] != null)
                {
                    urlAddress = urlAddress + "&offersOnly=" + Uri.EscapeDataString(HttpContext.Current.Session["Offers"].ToString());
                }

                if (HttpContext.Current.Session["Sort"] != null)
                {
                    urlAddress = urlAddress + "&sort=" + Uri.EscapeDataString(HttpContext.Current.Session["Sort"].ToString());
                }

                if (HttpContext.Current.Session["Start"] != null)
                {
                    urlAddress = urlAddress + "&start=" + Uri.EscapeDataString(HttpContext.Current.Session["Start"].ToString());
                }

                // Results is always "20" from Page_Load, so this parameter is present on every
                // request.
                if (HttpContext.Current.Session["Results"] != null)
                {
                    urlAddress = urlAddress + "&results=" + Uri.EscapeDataString(HttpContext.Current.Session["Results"].ToString());
                }

                if (HttpContext.Current.Session["AttrFilter"] != null)
                {
                    // The filter is sent in its raw session form with ':' and ';' escaped, not the
                    // dash-and-underscore form used in page links.
                    urlAddress = urlAddress + "&attFilter=" + Uri.EscapeDataString(HttpContext.Current.Session["AttrFilter"].ToString());
                }
            }
            catch
            {
            }
            // Appended after the try so it is present even if building one of the optional
            // parameters threw.
            urlAddress += "&showAttributes=true";
            return urlAddress;



        }
        protected string MakeLink(String Keyword)
        {
            String hyperLink = Keyword;

            //replaces the spaces with dashes
            hyperLink = hyperLink.Replace(" ", "-");

            //removes escaping &
            hyperLink = hyperLink.Replace("&amp;", "");

            // Quotes become dashes; these removals come after "&amp;" and before "#39;" so that
            // entity text is stripped before its lone '&' and '#' characters are turned into
            // dashes.
            hyperLink = hyperLink.Replace("'", "-");
            hyperLink = hyperLink.Replace("\"", "-");

            //removes escaping apostrophe
            hyperLink = hyperLink.Replace("&#39;", "");
            // Also catches an apostrophe entity whose '&' was already lost, leaving only "#39;".
            hyperLink = hyperLink.Replace("#39;", "");

            hyperLink = hyperLink.Replace("/", "-");
            hyperLink = hyperLink.Replace("&", "-");
            hyperLink = hyperLink.Replace("|", "-");
            hyperLink = hyperLink.Replace(";", "-");
            hyperLink = hyperLink.Replace("#", "-");
            hyperLink = hyperLink.Replace("+", "-");
            hyperLink = hyperLink.Replace(":", "-");
            hyperLink = hyperLink.Replace(".", "-");
            hyperLink = hyperLink.Replace(",", "-");
            // Each replacement is a single pass, so runs of dashes from punctuation shrink.
            // Example: "A & B" becomes "A-&-B", then "A---B", then "A-B".
            hyperLink = hyperLink.Replace("---", "-");
            hyperLink = hyperLink.Replace("--", "-");

            // Session values after the slug are appended as they are, without the slug treatment
            // applied to the keyword.
            hyperLink = "http://" + GlobalDef.WebSiteName + "/ke~" + hyperLink;

            //adds all the session variables to the url
            if (HttpContext.Current.Session["Product"] != null)
            {
                hyperLink = hyperLink + "~pr~" + HttpContext.Current.Session["Product"].ToString();
            }
            if (HttpContext.Current.Session["Category"] != null)
            {
                hyperLink = hyperLink + "~ca~" + HttpContext.Current.Session["Category"].ToString();
            }
            if (HttpContext.Current.Session["Brand"] != null)
            {
                hyperLink = hyperLink + "~br~" + HttpContext.Current.Session["Brand"].ToString();
            }
            if (HttpContext.Current.Session["Merchant"] != null)
            {
                hyperLink = hyperLink + "~me~" + HttpContext.Current.Session["Merchant"].ToString();
            }
            if (HttpContext.Current.Session["MinPrice"] != null)
            {
                hyperLink = hyperLink + "~mi~" + HttpContext.Current.Session["MinPrice"].ToString();
            }
            if (HttpContext.Current.Session["MaxPrice"] != null)
            {
                hyperLink = hyperLink + "~ma~" + HttpContext.Current.Session["MaxPrice"].ToString();
            }
            if (HttpContext.Current.Session["Offers"] != null)
            {
                // Offer mode is written only as ~of~1, and only when Offers is exactly "true".
                if(HttpContext.Current.Session["Offers"].ToString() == "true")
                    hyperLink += "~of~1";
            }
            if (HttpContext.Current.Session["Sort"] != null)
            {
                hyperLink = hyperLink + "~so~" + HttpContext.Current.Session["Sort"].ToString();
            }
            if (HttpContext.Current.Session["Start"] != null)
            {
                hyperLink = hyperLink + "~st~" + HttpContext.Current.Session["Start"].ToString();
            }
            if (HttpContext.Current.Session["AttrFilter"] != null)
            {
                String SessionFilterTemp = HttpContext.Current.Session["AttrFilter"].ToString();

                // Converts "12:34;56:78" to "12-34_56-78", the same form that Page_Load builds
                // into Session Filter for MakeFilterLink.
                SessionFilterTemp = SessionFilterTemp.Replace(':', '-');
                SessionFilterTemp = SessionFilterTemp.Replace(';', '_');

                hyperLink = hyperLink + "~at~" + SessionFilterTemp;
            }
            hyperLink += ".aspx";
            return hyperLink;
        }

        /// <summary>
        /// Identical to MakeLink except for the attribute segment, which comes from Session Filter
        /// (already in dash and underscore form) rather than AttrFilter, and is omitted when null
        /// or empty. Callers set Filter and Start first to choose the target.
        /// </summary>
        protected string MakeFilterLink(String Keyword)
        {
            string hyperLink = Keyword;

            //replaces the spaces with dashes
            hyperLink = hyperLink.Replace(" ", "-");

            //removes escaping &
            hyperLink = hyperLink.Replace("&amp;", "");

            hyperLink = hyperLink.Replace("'", "-");
            hyperLink = hyperLink.Replace("\"", "-");

            //removes escaping apostrophe
            hyperLink = hyperLink.Replace("&#39;", "");
            hyperLink = hyperLink.Replace("#39;", "");

            hyperLink = hyperLink.Replace("/", "-");
            hyperLink = hyperLink.Replace("&", "-");
            hyperLink = hyperLink.Replace("|", "-");
            hyperLink = hyperLink.Replace(";", "-");
            hyperLink = hyperLink.Replace("#", "-");
            hyperLink = hyperLink.Replace("+", "-");
            hyperLink = hyperLink.Replace(":", "-");
            hyperLink = hyperLink.Replace(".", "-");
            hyperLink = hyperLink.Replace(",", "-");
            hyperLink = hyperLink.Replace("---", "-");
            hyperLink = hyperLink.Replace("--", "-");

            // Same absolute URL base and segment order as MakeLink.
            hyperLink = "http://" + GlobalDef.WebSiteName + "/ke~" + hyperLink;           

            //adds all the session variables to the url
            if (HttpContext.Current.Session["Product"] != null)
            {
                hyperLink = hyperLink + "~pr~" + HttpContext.Current.Session["Product"].ToString();
            }
            if (HttpContext.Current.Session["Category"] != null)
            {
                hyperLink = hyperLink + "~ca~" + HttpContext.Current.Session["Category"].ToString();
            }
            if (HttpContext.Current.Session["Brand"] != null)
            {
                hyperLink = hyperLink + "~br~" + HttpContext.Current.Session["Brand"].ToString();
            }
            if (HttpContext.Current.Session["Merchant"] != null)
            {
                hyperLink = hyperLink + "~me~" + HttpContext.Current.Session["Merchant"].ToString();
            }
            if (HttpContext.Current.Session["MinPrice"] != null)
            {
                hyperLink = hyperLink + "~mi~" + HttpContext.Current.Session["MinPrice"].ToString();
            }
            if (HttpContext.Current.Session["MaxPrice"] != null)
            {
                hyperLink = hyperLink + "~ma~" + HttpContext.Current.Session["MaxPrice"].ToString();
            }
            if (HttpContext.Current.Session["Offers"] != null)
            {
                if (HttpContext.Current.Session["Offers"].ToString() == "true")
                    hyperLink += "~of~1";
            }
            if (HttpContext.Current.Session["Sort"] != null)
            {
                hyperLink = hyperLink + "~so~" + HttpContext.Current.Session["Sort"].ToString();
            }
            if (HttpContext.Current.Session["Start"] != null)
            {
                hyperLink = hyperLink + "~st~" + HttpContext.Current.Session["Start"].ToString();
            }
            if (HttpContext.Current.Session["Filter"] != null)
            {
                // Page_Load restores Filter only when it is non-empty, but this check also covers
                // an empty value.
                if (HttpContext.Current.Session["Filter"].ToString() != "")
                    hyperLink = hyperLink + "~at~" + HttpContext.Current.Session["Filter"].ToString();
            }

            hyperLink += ".aspx";
            return hyperLink;
        }

        private int GetColumnIndexByName(GridView grid, string name)
        {
            try
            {
                // The column count is taken from the first data row and the names from the header
                // row, so a grid without rows never finds anything.
                for (int i = 0; i < grid.Rows[0].Cells.Count; i++)
                {
                    if (grid.HeaderRow.Cells[i].Text == name)
                    {
                        return i;
                    }
                }
            }
            catch
            {
                return -1;
            }
            return -1;
        }

        /// <summary>
        /// Runs on the postback after Page_Load has rebuilt the session from the posted URL, so
        /// MakeLink also picks up whatever Page_Load left there, including the restored Start.
        /// </summary>
        protected void SortDropDownList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 clears Sort so the redirect URL has no ~so~ segment; the other items send
            // their own value, such as price_asc.
            if (SortDropDownList.SelectedIndex == 0)
                HttpContext.Current.Session["Sort"] = null;
            else
                HttpContext.Current.Session["Sort"] = SortDropDownList.SelectedValue;

            // Redirecting to a fresh URL makes the new sort part of the query string, which the
            // next Page_Load copies back into the session.
            Response.Redirect(MakeLink(HttpContext.Current.Session["Keyword"].ToString()));
        }
    }
}
