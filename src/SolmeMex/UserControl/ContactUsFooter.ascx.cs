/*
 * Footer contact form that emails a site inbox. When the send button posts back and validation
 * passes, Mail fills a template file with the visitor's name, email, mobile and message. It
 * optionally adds a quotation reference link, then sends the result through SendMail using
 * addresses and SMTP settings from configuration. The input boxes are cleared afterwards.
 * ConfirmationMail builds a similar message from a second template addressed to the visitor's own
 * email.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;
using System.Net.Mail;
using System.IO;

namespace NorsaLor.UserControl
{
	public class ContactUsFooter : System.Web.UI.UserControl
	{
		protected TextBox txtname;
		protected RequiredFieldValidator RequiredFieldValidator1;
		protected Label txtusrerror;
		protected TextBox txtMobile;
		protected RequiredFieldValidator RequiredFieldValidator4;
		protected TextBox txtmail;
		protected RequiredFieldValidator RequiredFieldValidator2;
		protected RegularExpressionValidator RegularExpressionValidator1;
		protected TextBox txtRequirement;
		protected LinkButton Btn_Send;
		protected HyperLink HL_Ref;

		protected void Page_Load(object sender, EventArgs e)
		{
		}

		protected void Btn_Send_Click(object sender, EventArgs e)
		{
			// IsValid reflects the validators run for this postback; a failed validator leaves the
			// fields filled and sends nothing.
			if (Page.IsValid == true)
			{
				// Mail runs before the boxes are cleared because it reads their text.
				Mail();
				txtmail.Text = string.Empty;
				txtRequirement.Text = string.Empty;
				txtMobile.Text = string.Empty;
				txtname.Text = string.Empty;
			}
		}

		private void Mail()
		{
			string str;
			// The template path is mapped from the site root, and the whole file is read into
			// memory.
			StreamReader SR = File.OpenText(Page.Server.MapPath("/Admins/MailTemplates/ContactUs.aspx"));
			string TempText = SR.ReadToEnd();
			SR.Close();
			// The message is encoded because it goes into an HTML body; the reference link below
			// is built as markup.
			string comment = HttpUtility.HtmlEncode(txtRequirement.Text);
			// The reference link is added only when HL_Ref has text. Its URL is attribute-encoded
			// and its text is HTML-encoded.
			if (HL_Ref.Text != "")
			{
				comment += "<hr /> Refrance for quotation : <a href='" + HttpUtility.HtmlAttributeEncode(HL_Ref.NavigateUrl) + "'>" + HttpUtility.HtmlEncode(HL_Ref.Text) + "</a>";
			}
			// Placeholders use the @@Name@@ form. Each Replace swaps every occurrence, and any
			// missing placeholder is simply left unchanged.
			str = TempText.Replace("@@ServerName@@", Request.ServerVariables["Server_Name"]);
			str = str.Replace("@@Name@@", HttpUtility.HtmlEncode(txtname.Text));
			str = str.Replace("@@Email@@", HttpUtility.HtmlEncode(txtmail.Text));
			str = str.Replace("@@Mobile@@", HttpUtility.HtmlEncode(txtMobile.Text));
			str = str.Replace("@@Comment@@", comment);
			// The timestamp is UTC plus two hours, formatted with the current culture's default
			// date format.
			str = str.Replace("@@Date@@", DateTime.UtcNow.AddHours(2).ToString());
			SmtpClient client = new SmtpClient();
			// OutPort must parse as an integer and the two flags as true or false, or Convert
			// throws a FormatException before sending.
			SendMail.SendSMTPEmail_English(	GeneralUtilities.AppSettings("Sender"), 
											GeneralUtilities.AppSettings("ContactMail"), 
											"Sample Shop - Contact Us", 
											str, 
											GeneralUtilities.AppSettings("SMTP"), 
											GeneralUtilities.AppSettings("MailUsername"), 
											GeneralUtilities.AppSettings("MailPassword"), 
											Convert.ToInt32(GeneralUtilities.AppSettings("OutPort")), 
											GeneralUtilities.AppSettings("Domain"), 
											Convert.ToBoolean(GeneralUtilities.AppSettings("EnabelSsl")), 
											Convert.ToBoolean(GeneralUtilities.AppSettings("UseDefaultCredentials")) , "");
		}

		/// <summary>
		/// Fills only the server name and visitor name in its template and sends it to the address
		/// typed in txtmail.
		/// </summary>
		private void ConfirmationMail()
		{
			StreamReader SR = File.OpenText(Page.Server.MapPath("/Admins/MailTemplates/ENContactUsConfirmation.aspx"));
			string TempText = SR.ReadToEnd();
			SR.Close();
			string str = TempText.Replace("@@ServerName@@", Page.Request.ServerVariables["Server_Name"]);
			str = str.Replace("@@Name@@", HttpUtility.HtmlEncode(txtname.Text));
			Common.SendMail.SendSMTPEmail_English(	GeneralUtilities.AppSettings("Sender"), 
													txtmail.Text, 
													"Sample Shop - Contact Confirmation", 
													str, 
													GeneralUtilities.AppSettings("SMTP"), 
													GeneralUtilities.AppSettings("MailUsername"), 
													GeneralUtilities.AppSettings("MailPassword"), 
													Convert.ToInt32(GeneralUtilities.AppSettings("OutPort")), 
													GeneralUtilities.AppSettings("Domain"), 
													Convert.ToBoolean(GeneralUtilities.AppSettings("EnabelSsl")), 
													Convert.ToBoolean(GeneralUtilities.AppSettings("UseDefaultCredentials")) , "");
		}
	}
}
