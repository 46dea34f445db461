/*
 * Backs a payment result page. Timer1_Tick sends the user to MyAccount whether or not a url query
 * value is present, and ToGuid packs an integer into a Guid.
 */
using BelvaNor_Lib.EF;
using System;
using System.Web;
using System.Web.UI;

namespace NorsaLor.Language.En.Customers
{
    public partial class PaymentMessage : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                using (var db = new BelvaNor_Lib.EF.BGEntities())
                {
                }
            }
            catch (Exception err)
            {
                throw err;
            }

        }

        public static Guid ToGuid(int value)
        {
            // The int's four bytes fill the start of a 16-byte array and the rest stay zero; for
            // example, 1 on a little-endian machine yields 00000001-0000-0000-0000-000000000000.
            byte[] bytes = new byte[16];
            BitConverter.GetBytes(value).CopyTo(bytes, 0);
            return new Guid(bytes);
        }



        private void Timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                if (Request.QueryString["url"] != null)
                    Response.Redirect("/Language/En/Customers/MyAccount");
                else
                    Response.Redirect("/Language/En/Customers/MyAccount");
            }
            catch (Exception err)
            {
                throw err;
            }

        }
    }
}
