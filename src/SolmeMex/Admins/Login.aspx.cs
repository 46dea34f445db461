/*
 * Logs admins in through BelvaNor_Lib. BtnLogin_Click checks the credentials, stores the profile
 * in BaseGlobal.UserProfile, writes the Login_EEC cookie and redirects via forms authentication.
 * Users flagged to change their password see Panel_Reset instead, and BtnResetPass_Click then
 * saves the new password for the profile stored by that earlier click.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SolmeMex.Admins
{
	public partial class Login : System.Web.UI.Page
	{
		protected void Page_Load(object sender, EventArgs e)
		{

			if (!Page.IsPostBack)
			{
				string strReturlUrl = HttpUtility.UrlEncode(Request.QueryString["ReturnUrl"]);
				TxtUsername.Focus();
			}
		}

		protected void BtnResetPass_Click(object sender, EventArgs e)
		{
			using (var context = new BelvaNor_Lib.EF.BGEntities())
			{
				// Depends on BtnLogin_Click having set BaseGlobal.UserProfile on an earlier
				// postback.
				int CustomerID = BelvaNor_Lib.Security.BaseGlobal.UserProfile.UserEntity.Id;

				var Customer = context.Customers.Where(u => u.Id == CustomerID).FirstOrDefault();
				// Encrypts the new text with the customer's own username and salt. Clearing
				// ChangePassNextLogin stops the reset panel from appearing on the next login.
				Customer.Password = BelvaNor_Lib.Security.UserProfileManager.EncryptPassword(Customer.Username, TxtPasswordReset.Text, Customer.PasswordSalt);
				Customer.ChangePassNextLogin = false;
				context.SaveChanges();
				context.Dispose();
				System.Web.Security.FormsAuthentication.RedirectFromLoginPage(TxtUsername.Text.Trim(), false);
			}
		}

		public void createCookie(string struser)
		{
			HttpCookie cookie = new HttpCookie("Login_EEC");
			cookie["Username"] = struser;

			// Remember-me keeps the cookie for 10 days, otherwise for 2, counted from the server's
			// local time.
			if (Ch_remember.Checked)
			{
				cookie.Expires = DateTime.Now.AddDays(10);
			}
			else
			{
				cookie.Expires = DateTime.Now.AddDays(2);
			}

			Response.Cookies.Add(cookie);
		}
		protected void BtnLogin_Click(object sender, EventArgs e)
		{
			// The lookup uses the username lowercased and trimmed, but the forms ticket later uses
			// the trimmed text as typed.
			BelvaNor_Lib.Security.UserProfile ObjUserProfile = BelvaNor_Lib.Security.UserProfileManager.Login(TxtUsername.Text.ToLower().Trim(), TxtPassword.Text.Trim());

			if (ObjUserProfile != null)
			{
				if (ObjUserProfile.IsAuthenticated & ObjUserProfile.IsAuthorized)
				{
					BelvaNor_Lib.Security.BaseGlobal.UserProfile = ObjUserProfile;

					if (BelvaNor_Lib.Security.BaseGlobal.UserProfile.UserEntity.Active == true)
					{
						if (BelvaNor_Lib.Security.BaseGlobal.UserProfile.UserEntity.ChangePassNextLogin == false)
						{
							using (BelvaNor_Lib.EF.BGEntities context = new BelvaNor_Lib.EF.BGEntities())
							{
								// English's LangUID becomes the default language; if no such row
								// exists, FirstOrDefault yields the type's default.
								var DefaultLang = context.Languages.Where(x => x.Name == "English").Select(x => x.LangUID).FirstOrDefault();
								BelvaNor_Lib.Security.BaseGlobal.UserProfile.DefaultLangID = DefaultLang;
							}

							createCookie(ObjUserProfile.UserEntity.Username);

							System.Web.Security.FormsAuthentication.RedirectFromLoginPage(TxtUsername.Text.Trim(), false);
						}
						else
						{
							// Keeps the user on this page with the reset panel instead of
							// redirecting.
							HF_ID.Value = ObjUserProfile.UserEntity.Id.ToString();
							Panel_login.Visible = false;
							Panel_Reset.Visible = true;
							return;
						}

					}
					else
					{
						// The profile set above is cleared again, so an inactive account leaves no
						// logged-in profile behind.
						BelvaNor_Lib.Security.BaseGlobal.UserProfile = null;
						TxtUsername.Text = TxtUsername.Text.Trim();
						TxtPassword.Text = "";
						TxtUsername.Focus();
						Page.ClientScript.RegisterStartupScript(GetType(), "script", "MessageShow('your account not active');", true);

					}

				}
				else
				{
					BelvaNor_Lib.Security.BaseGlobal.UserProfile = null;
					Page.ClientScript.RegisterStartupScript(GetType(), "script", "MessageShow('you are not Authorized, please check username and password');", true);
				}
			}
		}
	}
}
