namespace ShopzillaAPI
{
    public partial class contactus
    {
        protected global::System.Web.UI.WebControls.Label SentMailLabel;

        protected global::System.Web.UI.WebControls.Panel ContactFormPanel;

        protected global::System.Web.UI.WebControls.TextBox FirstNameTextBox;

        protected global::System.Web.UI.WebControls.TextBox LastNameTextBox;

        protected global::System.Web.UI.WebControls.TextBox EmailTextBox;

        protected global::System.Web.UI.WebControls.TextBox PhoneTextBox;

        protected global::System.Web.UI.WebControls.TextBox SubjectText;

        protected global::System.Web.UI.WebControls.TextBox RemarksTextBox;

        protected global::System.Web.UI.WebControls.ImageButton ContactFormButton;
    }
}
