/*
 * Passes each AppSettings lookup to Common.GeneralUtilities and returns its result.
 */
namespace BelvaNor_Lib.Common
{
    public static class GeneralUtilities
    {
        public static string AppSettings(string key)
        {
            return global::Common.GeneralUtilities.AppSettings(key);
        }
    }
}
