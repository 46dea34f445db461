using System.Diagnostics;

namespace BelvaNor_Lib.BL
{
    /// <summary>Marketing events (add to cart, purchase); no tracking service is configured, so they go to the trace log.</summary>
    public static class Marketing_BL
    {
        public static void AddToCart_Track(int customerId)
        {
            Trace.WriteLine("AddToCart customer=" + customerId, "Marketing");
        }

        public static void Purchase_Track(int orderId, decimal orderTotal)
        {
            Trace.WriteLine("Purchase order=" + orderId + " total=" + orderTotal, "Marketing");
        }
    }
}
