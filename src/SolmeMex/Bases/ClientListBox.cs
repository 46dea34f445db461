using System.Collections.Specialized;
using System.Web.UI.WebControls;

namespace SolmeMex.Bases
{
    /// <summary>A list box whose options are moved in the browser. Mono's ListBox throws when a value is posted to a list
    /// that has no items; such a list takes no posted selection (the pages read Request.Form themselves).</summary>
    public class ClientListBox : ListBox
    {
        protected override bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            return Items.Count > 0 && base.LoadPostData(postDataKey, postCollection);
        }
    }
}
