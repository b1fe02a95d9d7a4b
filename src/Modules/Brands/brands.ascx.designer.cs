namespace ShopzillaAPI.Modules.Brands
{
    public partial class brands
    {
        protected global::System.Web.UI.WebControls.ImageButton PreviousButton;

        protected global::System.Web.UI.WebControls.ImageButton BrandImage1;

        protected global::System.Web.UI.WebControls.ImageButton BrandImage2;

        protected global::System.Web.UI.WebControls.ImageButton BrandImage3;

        protected global::System.Web.UI.WebControls.ImageButton BrandImage4;

        protected global::System.Web.UI.WebControls.ImageButton BrandImage5;

        protected global::System.Web.UI.WebControls.ImageButton BrandImage6;

        protected global::System.Web.UI.WebControls.ImageButton BrandImage7;

        protected global::System.Web.UI.WebControls.ImageButton BrandImage8;

        protected global::System.Web.UI.WebControls.ImageButton BrandImage9;

        protected global::System.Web.UI.WebControls.ImageButton BrandImage10;

        protected global::System.Web.UI.WebControls.ImageButton NextButton;
    }
}
