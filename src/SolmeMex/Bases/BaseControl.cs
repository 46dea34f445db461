/*
 * Base admin page that applies the session's culture to the request thread, turns off response
 * caching, and shows a localized warning through client script on a postback flagged as a refresh.
 * SaveViewState writes the current refresh flag to session and stores its negation in view state
 * beside the base state.
 */
using System;
using BelvaNor_Lib.EF;
using System.Web.UI.WebControls;
using BelvaNor_Lib.Security;
using System.Threading;
using System.Globalization;
using System.Web.UI;
using System.Web;
using System.Web.Security;


namespace SolmeMex.Bases
{
    public class BasePage_Admin : System.Web.UI.Page
    {
        public bool _refreshState;
        public bool _isRefresh;
        protected override void InitializeCulture()
        {
           // This runs before controls are created, so the session culture set here also covers
           // resource lookups and control formatting during the request.
           base.InitializeCulture();
            //Culture reset in each post back.
            if (BaseGlobal.SessionCulture != null)
            {
                CultureInfo ci = new CultureInfo(BaseGlobal.SessionCulture.ToString());
                Thread.CurrentThread.CurrentCulture = ci;
                Thread.CurrentThread.CurrentUICulture = ci;
            }
        }


        protected void Page_Load(object sender, EventArgs e)
        {
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            if (Page.IsPostBack)
            {
                if (_isRefresh)
                {
                    string msg = "" ;
                    if (BaseGlobal.SessionCulture == "ar-eg")
                    {
                        msg = "برجاء عدم الضغط على F5";
                    }
                    else
                    {
                        msg = "Please dont press f5";
                    }

                    // The message goes inside a single-quoted JavaScript literal, so it must
                    // contain no apostrophe.
                    ScriptManager.RegisterStartupScript(
                        this.Page, this.GetType(), "script", "MessageShow('" + msg + "');", true
                        );

                }
            }

            
        }


        protected string _defaultButton = string.Empty;
        public string DefaultButton
        {
            get { return _defaultButton; }
            set
            {
                _defaultButton = value;
                // Setting the property also pushes the ID to the form, so Page.Form must exist
                // when it is assigned.
                Page.Form.DefaultButton = _defaultButton;
            }
        }

        protected override object SaveViewState()
        {
            Page.Session["__ISREFRESH"] = _refreshState;
            // Order of the array: base state first, then the negated flag.
            return new object[] { base.SaveViewState(), !_refreshState, null };
        }
        public int dbContextTimeout = 1200;


    }

}
