namespace ShopzillaAPI.Controls.HF
{
    public partial class Header
    {
        protected global::System.Web.UI.WebControls.Panel SearchLeftPanel;

        protected global::System.Web.UI.WebControls.Image LeftSearchImage;

        protected global::System.Web.UI.WebControls.Panel SearchPanel;

        protected global::System.Web.UI.WebControls.Image LogoImage;

        protected global::System.Web.UI.WebControls.HyperLink HomeHL;

        protected global::System.Web.UI.WebControls.HyperLink CategoriesHL;

        protected global::System.Web.UI.WebControls.HyperLink AboutUSHL;

        protected global::System.Web.UI.WebControls.HyperLink ContactUSHL;

        protected global::System.Web.UI.WebControls.TextBox SearchTextBox;

        protected global::System.Web.UI.WebControls.Button FindButton;

        protected global::System.Web.UI.WebControls.Panel SearchRightPanel;

        protected global::System.Web.UI.WebControls.Image RightSeachImage;

        protected global::System.Web.UI.WebControls.SqlDataSource sds1;

        protected global::OboutInc.EasyMenu_Pro.EasyMenu EasyMenuMain;

        protected global::System.Web.UI.WebControls.PlaceHolder EasyMenuItemsContainer;
    }
}
