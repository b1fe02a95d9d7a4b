namespace ShopzillaAPI
{
    public partial class Login
    {
        protected global::System.Web.UI.WebControls.TextBox LoginNameTextBox;

        protected global::System.Web.UI.WebControls.TextBox PasswordTextBox;

        protected global::System.Web.UI.WebControls.Label ErroPasswordLabel;

        protected global::System.Web.UI.WebControls.Button LoginButton;
    }
}
