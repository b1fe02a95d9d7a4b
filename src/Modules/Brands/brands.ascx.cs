/*
 * Shows a ten-image window over the Brands table, sorted by name, and pages through it with two
 * image buttons. Page_Load rebinds the whole table into TopBrandGV on every request, postbacks
 * included, so the click handlers that run after it can index its rows. The session value
 * BrandsLastID holds the row index of the last brand shown. It is the only state kept between
 * requests: each handler reads it, fills the ten buttons and writes it back.
 */
using System;
using System.Configuration;
using System.Web.UI.WebControls;
using System.Web;

namespace ShopzillaAPI.Modules.Brands
{
    public partial class brands : System.Web.UI.UserControl
    {
        /// <summary>
        /// Recreated with each control instance and filled by Page_Load's DataBind, which ASP.NET
        /// runs before postback click handlers.
        /// </summary>
        public GridView TopBrandGV = new GridView();

        /// <summary>
        /// Binds the full Brands table on every request, not only on first load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            ConnectionStringSettings ConnSettings = ConfigurationManager.ConnectionStrings["APIDB"];

            // Call Database Handlers
            SqlDataSource TopBrandDataSource = new SqlDataSource(ConnSettings.ProviderName, ConnSettings.ConnectionString, "SELECT * FROM [Brands] ORDER BY [Name]");

            GridView TopBrandGV2 = new GridView();



            TopBrandGV2.DataSource = TopBrandDataSource;
            TopBrandGV2.DataBind();


            // SELECT * makes Cells[1] and Cells[2] the second and third Brands columns, which are
            // read below as the image URL and the link target, so the table's column order
            // matters.
            TopBrandGV.DataSource = TopBrandDataSource;
            TopBrandGV.DataBind();




            // On a first visit the first ten rows fill the buttons; on postback the buttons keep
            // their view state and a click handler repaints them. At least ten rows are needed, or
            // Rows[n] throws.
            if (!IsPostBack)
            {

                BrandImage1.ImageUrl = TopBrandGV.Rows[0].Cells[1].Text;
                BrandImage1.PostBackUrl = TopBrandGV.Rows[0].Cells[2].Text;

                BrandImage2.ImageUrl = TopBrandGV.Rows[1].Cells[1].Text;
                BrandImage2.PostBackUrl = TopBrandGV.Rows[1].Cells[2].Text;



                BrandImage3.ImageUrl = TopBrandGV.Rows[2].Cells[1].Text;
                BrandImage3.PostBackUrl = TopBrandGV.Rows[2].Cells[2].Text;


                BrandImage4.ImageUrl = TopBrandGV.Rows[3].Cells[1].Text;
                BrandImage4.PostBackUrl = TopBrandGV.Rows[3].Cells[2].Text;


                BrandImage5.ImageUrl = TopBrandGV.Rows[4].Cells[1].Text;
                BrandImage5.PostBackUrl = TopBrandGV.Rows[4].Cells[2].Text;

                BrandImage6.ImageUrl = TopBrandGV.Rows[5].Cells[1].Text;
                BrandImage6.PostBackUrl = TopBrandGV.Rows[5].Cells[2].Text;

                BrandImage7.ImageUrl = TopBrandGV.Rows[6].Cells[1].Text;
                BrandImage7.PostBackUrl = TopBrandGV.Rows[6].Cells[2].Text;


                BrandImage8.ImageUrl = TopBrandGV.Rows[7].Cells[1].Text;
                BrandImage8.PostBackUrl = TopBrandGV.Rows[7].Cells[2].Text;


                BrandImage9.ImageUrl = TopBrandGV.Rows[8].Cells[1].Text;
                BrandImage9.PostBackUrl = TopBrandGV.Rows[8].Cells[2].Text;


                BrandImage10.ImageUrl = TopBrandGV.Rows[9].Cells[1].Text;
                BrandImage10.PostBackUrl = TopBrandGV.Rows[9].Cells[2].Text;

                // Marks row 9 as the last one shown, the end of the window 0..9.
                HttpContext.Current.Session["BrandsLastID"] = 9;

            }

        }



        protected void NextButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {


            // A missing session value converts to 0.
            int MyCals = Convert.ToInt16(HttpContext.Current.Session["BrandsLastID"]);

            // Advances a full page: with row 9 last shown and 30 rows, 9 < 20, so the start
            // becomes 10 and rows 10..19 show.
            if (MyCals < TopBrandGV.Rows.Count - 10)
            {
                MyCals++;
            }
            else
            {
                // Near the end the window is pinned to the last ten rows: with 25 rows and row 19
                // last shown, 19 is not below 15, so the start is 15 and rows 15..24 show.
                MyCals = TopBrandGV.Rows.Count-10;
            }



            BrandImage1.ImageUrl = TopBrandGV.Rows[MyCals].Cells[1].Text;
            BrandImage1.PostBackUrl = TopBrandGV.Rows[MyCals].Cells[2].Text;
            // Only the first button also gets a DescriptionUrl.
            BrandImage1.DescriptionUrl = TopBrandGV.Rows[MyCals].Cells[2].Text;

            BrandImage2.ImageUrl = TopBrandGV.Rows[MyCals + 1].Cells[1].Text;
            BrandImage2.PostBackUrl = TopBrandGV.Rows[MyCals + 1].Cells[2].Text;

            BrandImage3.ImageUrl = TopBrandGV.Rows[MyCals + 2].Cells[1].Text;
            BrandImage3.PostBackUrl = TopBrandGV.Rows[MyCals + 2].Cells[2].Text;

            BrandImage4.ImageUrl = TopBrandGV.Rows[MyCals + 3].Cells[1].Text;
            BrandImage4.PostBackUrl = TopBrandGV.Rows[MyCals + 3].Cells[2].Text;

            BrandImage5.ImageUrl = TopBrandGV.Rows[MyCals + 4].Cells[1].Text;
            BrandImage5.PostBackUrl = TopBrandGV.Rows[MyCals + 4].Cells[2].Text;

            BrandImage6.ImageUrl = TopBrandGV.Rows[MyCals + 5].Cells[1].Text;
            BrandImage6.PostBackUrl = TopBrandGV.Rows[MyCals + 5].Cells[2].Text;

            BrandImage7.ImageUrl = TopBrandGV.Rows[MyCals + 6].Cells[1].Text;
            BrandImage7.PostBackUrl = TopBrandGV.Rows[MyCals + 6].Cells[2].Text;

            BrandImage8.ImageUrl = TopBrandGV.Rows[MyCals + 7].Cells[1].Text;
            BrandImage8.PostBackUrl = TopBrandGV.Rows[MyCals + 7].Cells[2].Text;

            BrandImage9.ImageUrl = TopBrandGV.Rows[MyCals + 8].Cells[1].Text;
            BrandImage9.PostBackUrl = TopBrandGV.Rows[MyCals + 8].Cells[2].Text;

            BrandImage10.ImageUrl = TopBrandGV.Rows[MyCals + 9].Cells[1].Text;
            BrandImage10.PostBackUrl = TopBrandGV.Rows[MyCals + 9].Cells[2].Text;


            // Stores the index of the last row shown, for example 19 after showing rows 10..19.
            HttpContext.Current.Session["BrandsLastID"] = MyCals+9;

        }

        protected void PreviousButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {

            int MyCals;
            // Steps back one page: with row 19 last shown the window started at 10, so 19 - 19 = 0
            // starts the previous ten. Any result at or below zero clamps to 0.
            if (Convert.ToInt16(HttpContext.Current.Session["BrandsLastID"]) - 19 > 0)
            {
                MyCals = Convert.ToInt16(HttpContext.Current.Session["BrandsLastID"]) - 19;
            }
            else
            {
                MyCals = 0;
            }



            BrandImage1.ImageUrl = TopBrandGV.Rows[MyCals].Cells[1].Text;
            BrandImage1.PostBackUrl = TopBrandGV.Rows[MyCals].Cells[2].Text;
            BrandImage1.DescriptionUrl = TopBrandGV.Rows[MyCals].Cells[2].Text;

            BrandImage2.ImageUrl = TopBrandGV.Rows[MyCals + 1].Cells[1].Text;
            BrandImage2.PostBackUrl = TopBrandGV.Rows[MyCals + 1].Cells[2].Text;

            BrandImage3.ImageUrl = TopBrandGV.Rows[MyCals + 2].Cells[1].Text;
            BrandImage3.PostBackUrl = TopBrandGV.Rows[MyCals + 2].Cells[2].Text;

            BrandImage4.ImageUrl = TopBrandGV.Rows[MyCals + 3].Cells[1].Text;
            BrandImage4.PostBackUrl = TopBrandGV.Rows[MyCals + 3].Cells[2].Text;

            BrandImage5.ImageUrl = TopBrandGV.Rows[MyCals + 4].Cells[1].Text;
            BrandImage5.PostBackUrl = TopBrandGV.Rows[MyCals + 4].Cells[2].Text;

            BrandImage6.ImageUrl = TopBrandGV.Rows[MyCals + 5].Cells[1].Text;
            BrandImage6.PostBackUrl = TopBrandGV.Rows[MyCals + 5].Cells[2].Text;

            BrandImage7.ImageUrl = TopBrandGV.Rows[MyCals + 6].Cells[1].Text;
            BrandImage7.PostBackUrl = TopBrandGV.Rows[MyCals + 6].Cells[2].Text;

            BrandImage8.ImageUrl = TopBrandGV.Rows[MyCals + 7].Cells[1].Text;
            BrandImage8.PostBackUrl = TopBrandGV.Rows[MyCals + 7].Cells[2].Text;

            BrandImage9.ImageUrl = TopBrandGV.Rows[MyCals + 8].Cells[1].Text;
            BrandImage9.PostBackUrl = TopBrandGV.Rows[MyCals + 8].Cells[2].Text;

            BrandImage10.ImageUrl = TopBrandGV.Rows[MyCals + 9].Cells[1].Text;
            BrandImage10.PostBackUrl = TopBrandGV.Rows[MyCals + 9].Cells[2].Text;




            // Uses the same bookkeeping as NextButton_Click, so the two handlers can alternate.
            HttpContext.Current.Session["BrandsLastID"] = MyCals + 9;

        }

    }
}
