/*
 * Shows the admin menu for the signed-in user on first load, using an HTML file cached per culture
 * and customer role. If that file is missing, it loads the role's menu rows in OrderBy order, has
 * SaveAppMenu write the file, then reads it into LblMenu. Requests without a user profile are
 * redirected to logout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SolmeMex.Admins.Usercontrols
{
	public partial class MainMenu : System.Web.UI.UserControl
	{
		protected BelvaNor_Lib.EF.BGEntities _BGEntities = new BelvaNor_Lib.EF.BGEntities();
		protected void Page_Load(object sender, EventArgs e)
		{
			if(!IsPostBack)
			{
				string culture;
				// A null or empty session culture falls back to "en-us", which also names the
				// Menus subfolder.
				if (string.IsNullOrEmpty(BelvaNor_Lib.Security.BaseGlobal.SessionCulture))
				{
					culture = "en-us";
				}
				else
				{
					culture = BelvaNor_Lib.Security.BaseGlobal.SessionCulture;
				}

				int Lang = 1;

				if (BelvaNor_Lib.Security.BaseGlobal.UserProfile != null)
				{
					// A null role id skips the menu entirely and leaves LblMenu unchanged.
					if (BelvaNor_Lib.Security.BaseGlobal.UserProfile.UserEntity.CustomerRole_Id != null)
					{
						if (System.IO.File.Exists(Request.MapPath(Request.ApplicationPath) + "/Menus/" + culture + "/Menu_" + BelvaNor_Lib.Security.BaseGlobal.UserProfile.UserEntity.CustomerRole_Id.ToString() + ".htm"))
						{
							LblMenu.Text = System.IO.File.ReadAllText(Request.MapPath(Request.ApplicationPath) + "/Menus/" + culture + "/Menu_" + BelvaNor_Lib.Security.BaseGlobal.UserProfile.UserEntity.CustomerRole_Id.ToString() + ".htm");
						}
						else
						{

							var LstMenu = default(List<BelvaNor_Lib.EF.V_RoleMenu>);

							using (var ctx = new BelvaNor_Lib.EF.BGEntities())
							{
								// ToList runs the query before the context is disposed at the end
								// of the using block.
								LstMenu = ctx.V_RoleMenu.Where(m => m.RoleUID == BelvaNor_Lib.Security.BaseGlobal.UserProfile.UserEntity.CustomerRole_Id).OrderBy(m => m.OrderBy).ToList();
							}

							var MenuService = new Common.SaveAppMenu()
							{
								Culture = culture,
								
							};

							MenuService.SaveMenu_Html(LstMenu, Convert.ToInt32(BelvaNor_Lib.Security.BaseGlobal.UserProfile.UserEntity.CustomerRole_Id), Lang, "");

							// The file is checked again in case SaveMenu_Html wrote nothing, which
							// leaves LblMenu unchanged.
							if (System.IO.File.Exists(Request.MapPath(Request.ApplicationPath) + "/Menus/" + culture + "/Menu_" + BelvaNor_Lib.Security.BaseGlobal.UserProfile.UserEntity.CustomerRole_Id.ToString() + ".htm"))
							{
								LblMenu.Text = System.IO.File.ReadAllText(Request.MapPath(Request.ApplicationPath) + "/Menus/" + culture + "/Menu_" + BelvaNor_Lib.Security.BaseGlobal.UserProfile.UserEntity.CustomerRole_Id.ToString() + ".htm");
							}


						}

					}
				}
				else
				{
					Response.Redirect("/Admins/logout");
				}
			}
		}
	}
}
