/*
 * Turns the contact form into an email. The button handler reads mail settings from the first Misc
 * row, sends the form fields, and then either clears the fields or shows a fallback message.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Net.Mail;

namespace ShopzillaAPI
{
    public partial class contactus : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void ContactFormButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {

            // Call Database Handlers

            ConnectionStringSettings ConnSettings = ConfigurationManager.ConnectionStrings["APIDB"];

            // The cells of Misc row 0 are used below as follows: 1 is the SMTP host, 2 the sender
            // address and 3 the recipient. This follows the table's column order, since the query
            // selects all columns.
            SqlDataSource MiscDataSource = new SqlDataSource(ConnSettings.ProviderName, ConnSettings.ConnectionString, "SELECT * FROM [Misc]");

            GridView MiscGridview = new GridView();

            MiscGridview.DataSource = MiscDataSource;
            MiscGridview.DataBind();


            GridView MiscGridview2 = new GridView();

            MiscGridview2.DataSource = MiscDataSource;
            MiscGridview2.DataBind();



            // Send Email
            try
            {
                MailMessage mail = new MailMessage();

                mail.From = new MailAddress(MiscGridview2.Rows[0].Cells[2].Text);
                mail.To.Add(MiscGridview2.Rows[0].Cells[3].Text);


                // The body joins every form field into one comma-separated line of label and value
                // pairs.
                mail.Subject = SubjectText.Text;
                mail.Body = "Fist Name: " + FirstNameTextBox.Text + " , LastName: " + LastNameTextBox.Text + " , Email: " + EmailTextBox.Text + " , Phone: " + PhoneTextBox.Text + " , Remarks: " + RemarksTextBox.Text;

                SmtpClient smtp = new SmtpClient(MiscGridview2.Rows[0].Cells[1].Text);
                smtp.Send(mail);



                // Reached only when Send returns without throwing, so the fields are cleared after
                // success only.
                SentMailLabel.Text = "Your email has been submitted";

                EmailTextBox.Text = "";
                SubjectText.Text = "";
                RemarksTextBox.Text = "";
                FirstNameTextBox.Text = "";
                LastNameTextBox.Text = "";
                PhoneTextBox.Text = "";


            }
            catch
            {
                // Any failure, from a bad address to the SMTP server, lands here, and the message
                // shows the Misc sender address. If Misc has no rows, this line throws too.
                SentMailLabel.Text = "Sorry, there is a problem right now, please send your email to " + MiscGridview2.Rows[0].Cells[2].Text;
                SentMailLabel.Visible = true;
            }

        }

    }
}
