using System;
using System.Web;
using BelvaNor_Lib.EF;
using BelvaNor_Lib.EF.Entity;
using BelvaNor_Lib.EF.Entity.TransactionEntity;
using BelvaNor_Lib.EF.Entity.CustomerEntity;
using BelvaNor_Lib.EF.Entity.CouponEntity;
using BelvaNor_Lib.EF.Entity.LocationEntity;
using BelvaNor_Lib.EF.Entity.ContentManagementEntity;
using System.Data.Entity.Validation;
using System.Data.Entity.Infrastructure;
using BelvaNor_Lib.EF.Entity.StatusEntity;

namespace SolmeMex.Language.En
{
    public partial class InnerPage : System.Web.UI.Page
    {
        private BelvaNor_Lib.EF.BGEntities DbContext = new BGEntities();
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
