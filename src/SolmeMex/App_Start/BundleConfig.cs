/*
 * Declares BundleConfig with no members, so it registers no bundles.
 */
using System.Web;

namespace SolmeMex
{
    public class BundleConfig
    {
    }
}
