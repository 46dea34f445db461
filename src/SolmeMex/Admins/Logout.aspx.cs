/*
 * Ends an admin session by emptying Session, removing the forms-authentication ticket and sending
 * the browser to the login page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SolmeMex.Admins
{
	public partial class Logout : System.Web.UI.Page
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			Session.RemoveAll();

			System.Web.Security.FormsAuthentication.SignOut();

			Response.Redirect("/Admins/login");


		}
	}
}
