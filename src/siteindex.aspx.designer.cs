namespace ShopzillaAPI
{
    public partial class siteindex
    {
        protected global::System.Web.UI.WebControls.Panel TopCategoriesHeaderPanel;

        protected global::System.Web.UI.WebControls.Panel TopCategoriesPabel;

        protected global::System.Web.UI.WebControls.PlaceHolder MainCategoriesPlaceHolder;

        protected global::System.Web.UI.WebControls.Panel SubCategoriesHeaderPanel;

        protected global::System.Web.UI.WebControls.Label SubCategoriesLabel;

        protected global::System.Web.UI.WebControls.Panel SubCategoriesPanel;

        protected global::System.Web.UI.WebControls.PlaceHolder SubCategoriesPlaceHolder;
    }
}
