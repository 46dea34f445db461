/*
 * Drives the English contact form. It loads page metadata and content from WPM_Pages, and may
 * prefill the form and a product reference from the query string and session. Page_Load runs
 * Getdata, GetContactMap and GetHeaderWord only on the first request. On submit, Btn_Send_Click
 * checks the page validators and a one-use captcha kept in session. It then calls Mail, which
 * sends the encoded form and any HL_Ref link to the configured contact address, and
 * ConfirmationMail, which replies to the address the visitor typed.
 */
namespace SolmeMex.Language.En
{
    using BelvaNor_Lib.EF;
    using Common;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net.Mail;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;

    public partial class ContactUs : Page
    {
        public string pagea;
        public string ContactusContent;
        public string mailTo;
        public string mailFrom;
        public string mailSubject;
        public string editSection;
        public string titleValue;
        public string nameValue;
        public string addressValue;
        public string mobileValue;
        public string strContactUs;
        public string strPleasewriteyourdetailscontactshere;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Getdata();
                GetContactMap();
                GetHeaderWord();


                // All four values must be non-empty: the Ref query value plus product name, URL
                // and SKU from session. If any is missing, HL_Ref stays blank and Mail adds no
                // reference.
                if (!string.IsNullOrEmpty(Request.QueryString["Ref"]) && !string.IsNullOrEmpty((string)Session["RequestProductName"]) && !string.IsNullOrEmpty((string)Session["RequestProductUrl"]) && !string.IsNullOrEmpty((string)Session["RequestProductSKU"]))
                {
                    // With name Lamp and SKU 42 the text reads "Refrance quotation for : Lamp }
                    // product no : 42".
                    HL_Ref.Text = "Refrance quotation for : " + Session["RequestProductName"].ToString() + " } product no : " + Session["RequestProductSKU"].ToString();
                    HL_Ref.NavigateUrl = (string)Session["RequestProductUrl"];
                }
                // Only name is tested. Email and Msg are copied as given, and Msg is appended to
                // any text already in txtRequirement.
                if (Request.QueryString["name"] != null)
                {
                    txtname.Text = Request.QueryString["name"];
                    txtmail.Text = Request.QueryString["Email"];
                    txtRequirement.Text += Request.QueryString["Msg"];
                }
            }
        }
        protected void GetHeaderWord()
        {
            using (BGEntities db = new BGEntities())
            {
                List<WPM_Pages> headerWord = db.WPM_Pages.Where(x => x.Wpm_PageName == "ContactUs").ToList();
                Repeater_HeaderWord.DataSource = headerWord;
                Repeater_HeaderWord.DataBind();
            }
        }
        protected void GetContactMap()
        {
            using (BGEntities db = new BGEntities())
            {
                // Name-only filter, so deleted or inactive "Contact_Map" rows are bound as well;
                // ToList runs the query before the context is disposed.
                var contactMap = db.WPM_Pages.Where(x => x.Wpm_PageName == "Contact_Map");
                Repeater_Contact_Map.DataSource = contactMap.ToList();
                Repeater_Contact_Map.DataBind();
            }
        }
        private void Getdata()
        {
            using (BGEntities db = new BGEntities())
            {
                //***********  SEO Tag  ***************
                var pageinfo = db.WPM_Pages.Where(x => x.Wpm_IsDeleted == false && x.Wpm_IsActive == true && x.Wpm_PageName == "ContactUs").FirstOrDefault();
                // With no active, non-deleted "ContactUs" row the visitor is sent to the site
                // root. Response.Redirect ends the response, so the rest of Page_Load does not
                // run.
                if (pageinfo != null)
                {
                    this.Page.Title = pageinfo.Wpm_PageTitle;
                    this.Page.MetaKeywords = pageinfo.Wpm_MetaKeywords;
                    this.Page.MetaDescription = pageinfo.Wpm_MetaDescription;
                    ContactusContent = pageinfo.Wpm_Content;

                    HtmlMeta serverDescriptionMeta = new HtmlMeta();
                    serverDescriptionMeta.Attributes.Add("name", "description");
                    serverDescriptionMeta.Content = pageinfo.Wpm_MetaDescription;
                    this.Page.Header.Controls.Add(serverDescriptionMeta);

                    HtmlMeta serverKeywordsMeta = new HtmlMeta();
                    serverKeywordsMeta.Attributes.Add("name", "keywords");
                    serverKeywordsMeta.Content = pageinfo.Wpm_MetaKeywords;
                    this.Page.Header.Controls.Add(serverKeywordsMeta);

                    HtmlMeta ogtitle = new HtmlMeta();
                    ogtitle.Attributes.Add("property", "og:title");
                    // Reuses Page.Title set above, as og:description reuses Page.MetaDescription,
                    // so both must follow those assignments.
                    ogtitle.Content = Page.Title;
                    Page.Header.Controls.Add(ogtitle);

                    HtmlMeta ogurl = new HtmlMeta();
                    ogurl.Attributes.Add("property", "og:url");
                    ogurl.Content = this.Page.Request.Url.AbsoluteUri;
                    this.Page.Header.Controls.Add(ogurl);

                    HtmlMeta ogdesc = new HtmlMeta();
                    ogdesc.Attributes.Add("property", "og:description");
                    ogdesc.Content = this.Page.MetaDescription;
                    Page.Header.Controls.Add(ogdesc);
                }
                else
                {
                    Response.Redirect("/");
                }
            }
        }
        private void Mail()
        {
            
                StreamReader myreader = System.IO.File.OpenText(Page.Server.MapPath("/Admins/MailTemplates/ContactUs.aspx"));
            // The visitor's text is encoded first and the reference markup is appended afterwards,
            // so the hr and link stay live while their values are encoded separately.
            string comment = Server.HtmlEncode(txtRequirement.Text);
            // HL_Ref has text only when Page_Load filled it from the session product reference.
            if (HL_Ref.Text != "")
            {
                comment += "<hr /> Refrance for quotation : <a href='" + Server.HtmlEncode(HL_Ref.NavigateUrl) + "'>" + Server.HtmlEncode(HL_Ref.Text) + "</a>";
            }
                // Placeholders are replaced by plain string passes; @@Comment@@ receives the
                // already-encoded comment, so it is not encoded twice.
                string myemailbody = myreader.ReadToEnd();
                myreader.Close();
                myemailbody = myemailbody.Replace("@@ServerName@@", Request.ServerVariables["Server_Name"]);
                myemailbody = myemailbody.Replace("@@CompanyName@@", Server.HtmlEncode(txtCompanyName.Text));
                myemailbody = myemailbody.Replace("@@Name@@", Server.HtmlEncode(txtname.Text));
                myemailbody = myemailbody.Replace("@@Email@@", Server.HtmlEncode(txtmail.Text));
                myemailbody = myemailbody.Replace("@@Mobile@@", Server.HtmlEncode(txtMobile.Text));
                myemailbody = myemailbody.Replace("@@Comment@@", comment);
                // UTC shifted by two hours, formatted with the server's current culture.
                myemailbody = myemailbody.Replace("@@Date@@", DateTime.UtcNow.AddHours(2).ToString());
            SmtpClient mySmtpclient = new SmtpClient();
            // Goes to the ContactMail setting, not the visitor. OutPort and the two boolean
            // settings are parsed on each send, so text that is not a number or boolean throws
            // FormatException here.
            SendMail.SendSMTPEmail_English(GeneralUtilities.AppSettings("Sender"), GeneralUtilities.AppSettings("ContactMail"), "Sample Store - Contact Us", myemailbody, GeneralUtilities.AppSettings("SMTP"), GeneralUtilities.AppSettings("MailUsername"), GeneralUtilities.AppSettings("MailPassword"), Convert.ToInt32(GeneralUtilities.AppSettings("OutPort")), GeneralUtilities.AppSettings("Domain"), Convert.ToBoolean(GeneralUtilities.AppSettings("EnabelSsl")), Convert.ToBoolean(GeneralUtilities.AppSettings("UseDefaultCredentials")), "");
        }
        private void ConfirmationMail()
        {
            
                StreamReader myreader = System.IO.File.OpenText(Page.Server.MapPath("/Admins/MailTemplates/ENContactUsConfirmation.aspx"));
                string myemailbody = myreader.ReadToEnd();
                myreader.Close();
            myemailbody = myemailbody.Replace("@@ServerName@@", this.Page.Request.ServerVariables["Server_Name"]);
            myemailbody = myemailbody.Replace("@@Name@@", Server.HtmlEncode(this.txtname.Text));
            // Sent to whatever the visitor typed in txtmail; only their name is filled into this
            // template.
            SendMail.SendSMTPEmail_English(GeneralUtilities.AppSettings("Sender"), txtmail.Text, "Sample Store - Contact Confirmation", myemailbody, GeneralUtilities.AppSettings("SMTP"), GeneralUtilities.AppSettings("MailUsername"), GeneralUtilities.AppSettings("MailPassword"), Convert.ToInt32(GeneralUtilities.AppSettings("OutPort")), GeneralUtilities.AppSettings("Domain"), Convert.ToBoolean(GeneralUtilities.AppSettings("EnabelSsl")), Convert.ToBoolean(GeneralUtilities.AppSettings("UseDefaultCredentials")), "");
        }
        protected void Btn_Send_Click(object sender, EventArgs e)
        {
            // Without a captcha in session, for example after an earlier attempt consumed it, the
            // click does nothing and shows no message.
            if (IsValid && Session["CaptchaVerify"] != null)
            {

                string captchaCode = Session["CaptchaVerify"].ToString();
                // Removed before comparing, so each captcha value allows exactly one attempt,
                // right or wrong.
                Session.Remove("CaptchaVerify");

                // Only the typed text is lowercased, so typing "AB12" matches a stored "ab12".
                if (txtVerificationCode.Text.ToLower() == captchaCode)
                {

                    // Mail runs before ConfirmationMail; if it throws, no confirmation is sent and
                    // the form keeps its values.
                    Mail();
                    ConfirmationMail();
                    txtmail.Text = string.Empty;
                    txtRequirement.Text = string.Empty;
                    txtMobile.Text = string.Empty;
                    txtname.Text = string.Empty;
                    txtCompanyName.Text = string.Empty;

                }
                else
                {
                    lblCaptchaMessage.Text = "Please enter correct captcha !";
                    lblCaptchaMessage.ForeColor = System.Drawing.Color.Red;
                }


            }
        }

    }
}
