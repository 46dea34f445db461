#pragma warning disable 1591

namespace SolmeMex.Admins.Usercontrols {
    
    
    /// <summary>
    /// MainMenu class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public partial class MainMenu {
        
        /// <summary>
        /// LblMenu control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label LblMenu;
    }
}

#pragma warning restore 1591
