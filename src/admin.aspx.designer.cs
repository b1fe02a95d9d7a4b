namespace ShopzillaAPI
{
    public partial class admin
    {
        protected global::System.Web.UI.WebControls.LinkButton MenuLinkButton;
        protected global::System.Web.UI.WebControls.LinkButton MetaTagButton;
        protected global::System.Web.UI.WebControls.LinkButton ThemeButton;
        protected global::System.Web.UI.WebControls.LinkButton MailButton;
        protected global::System.Web.UI.WebControls.LinkButton FrontPageButton;
        protected global::System.Web.UI.WebControls.LinkButton GoogleButton;
        protected global::System.Web.UI.WebControls.LinkButton PasswordButton;
        protected global::System.Web.UI.WebControls.LinkButton LogoutButton;
        protected global::System.Web.UI.WebControls.MultiView AdminMultiView;
        protected global::System.Web.UI.WebControls.View MenuView;
        protected global::System.Web.UI.WebControls.DropDownList NameDropDownList;
        protected global::System.Web.UI.WebControls.TextBox CategotyTextBox;
        protected global::System.Web.UI.WebControls.TextBox UrlTextBox;
        protected global::System.Web.UI.WebControls.Button CreateButton;
        protected global::System.Web.UI.WebControls.Button DeleteButton;
        protected global::System.Web.UI.WebControls.DropDownList SubCatDropDownList;
        protected global::System.Web.UI.WebControls.DropDownList TopURLDropDownList;
        protected global::System.Web.UI.WebControls.DropDownList SubURLDropDownList;
        protected global::System.Web.UI.WebControls.Button UPButton;
        protected global::System.Web.UI.WebControls.Button DownButton;
        protected global::System.Web.UI.WebControls.Label MenuTypeLabel;
        protected global::System.Web.UI.WebControls.DropDownList MenuTypeDropDownList;
        protected global::System.Web.UI.WebControls.Button MenuTypeSetButton;
        protected global::System.Web.UI.WebControls.View MetaTagView;
        protected global::System.Web.UI.WebControls.TextBox TitleDefaultBox;
        protected global::System.Web.UI.WebControls.TextBox KeywordDefaultBox;
        protected global::System.Web.UI.WebControls.TextBox DescDefaultBox;
        protected global::System.Web.UI.WebControls.TextBox TitleProdcutsBox;
        protected global::System.Web.UI.WebControls.TextBox KeywordProductsBox;
        protected global::System.Web.UI.WebControls.TextBox DescProductsBox;
        protected global::System.Web.UI.WebControls.TextBox TitleOffersBox;
        protected global::System.Web.UI.WebControls.TextBox KeywordOffersBox;
        protected global::System.Web.UI.WebControls.TextBox DescOffersBox;
        protected global::System.Web.UI.WebControls.Button SubmitTagButton;
        protected global::System.Web.UI.WebControls.View ThemeView;
        protected global::System.Web.UI.WebControls.TextBox PageBackTextBox;
        protected global::System.Web.UI.WebControls.TextBox FiltersHeaderTextBox;
        protected global::System.Web.UI.WebControls.TextBox FiltersBodyTextBox;
        protected global::System.Web.UI.WebControls.TextBox ProductsHeaderTextBox;
        protected global::System.Web.UI.WebControls.TextBox ProductsBodyTextBox;
        protected global::System.Web.UI.WebControls.TextBox TopCatHeaderTextBox;
        protected global::System.Web.UI.WebControls.TextBox TopCatBodyTextBox;
        protected global::System.Web.UI.WebControls.TextBox SubCatHeaderTextBox;
        protected global::System.Web.UI.WebControls.TextBox SubCatBodyTextBox;
        protected global::System.Web.UI.WebControls.Button ThemeSubmitButton;
        protected global::System.Web.UI.WebControls.View MailView;
        protected global::System.Web.UI.WebControls.TextBox MailServerTextBox;
        protected global::System.Web.UI.WebControls.TextBox FromTextBox;
        protected global::System.Web.UI.WebControls.TextBox ToTextBox;
        protected global::System.Web.UI.WebControls.Button MailSubmitButton;
        protected global::System.Web.UI.WebControls.View FrontPageView;
        protected global::System.Web.UI.WebControls.View PasswordView;
        protected global::System.Web.UI.WebControls.TextBox CurrentPasswordTextBox;
        protected global::System.Web.UI.WebControls.TextBox NewPasswordTextBox;
        protected global::System.Web.UI.WebControls.TextBox New2PasswordTextBox;
        protected global::System.Web.UI.WebControls.Label PasswordErrorLabel;
        protected global::System.Web.UI.WebControls.Button PasswordSubmitButton;
        protected global::System.Web.UI.WebControls.View GoogleView;
        protected global::System.Web.UI.WebControls.Label AnalyticsLabel;
        protected global::System.Web.UI.WebControls.HyperLink SitemapLink;
    }
}
