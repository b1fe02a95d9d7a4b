namespace ShopzillaAPI
{
    public partial class _default1
    {
        protected global::System.Web.UI.WebControls.Panel SubCategoriesHeaderPanel;

        protected global::System.Web.UI.WebControls.Label CategoriesLabel;

        protected global::System.Web.UI.WebControls.Panel SubCategoriesPanel;

        protected global::System.Web.UI.WebControls.PlaceHolder CategoriesPlaceHolder;
    }
}
