namespace ShopzillaAPI
{
    public partial class _default2
    {
        protected global::System.Web.UI.WebControls.PlaceHolder DefaultPagePlaceHolder;
    }
}
