namespace ShopzillaAPI
{
    public partial class _default
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Head;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::ShopzillaAPI.Controls.HF.Header Header1;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder Filters;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder Body;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder BodyFooter;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder Ads;

        protected global::ShopzillaAPI.Controls.HF.Footer Footer1;
    }
}
