#pragma warning disable 1591

namespace SolmeMex.Admins.Usercontrols.Security {
    
    
    /// <summary>
    /// SecurityMenu class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public partial class SecurityMenu {
    }
}

#pragma warning restore 1591
