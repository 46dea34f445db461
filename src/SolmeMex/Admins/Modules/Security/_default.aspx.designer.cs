namespace SolmeMex.Admins.Modules.Security
{
    public partial class _default
    {
        protected global::SolmeMex.Admins.Usercontrols.Security.SecurityMenu SecurityMenu;
    }
}
