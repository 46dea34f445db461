using System.Linq;
using System.Web.UI.WebControls;
using BelvaNor_Lib.EF;

namespace BelvaNor_Lib.BL
{
    public static class References_BL
    {
        /// <summary>Fills the list with the lookup values of a reference group (26 = discount limitation types) in a language.</summary>
        public static void FillReferencesControl(int referenceGroupId, int langId, DropDownList ddl)
        {
            using (var db = new BGEntities())
            {
                ddl.DataTextField = "Name";
                ddl.DataValueField = "Id";
                ddl.DataSource = db.References.Where(r => r.ReferenceGroupId == referenceGroupId && r.LangId == langId)
                    .OrderBy(r => r.DisplayOrder).ToList();
                ddl.DataBind();
            }
        }
    }
}
