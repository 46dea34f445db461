using System.Diagnostics;

namespace BelvaNor_Lib.BL
{
    /// <summary>Marketing events; no tracking service is configured, so they go to the trace log.</summary>
    public static class Marketing_BL
    {
        public static void AddToCart_Track(int customerId)
        {
            Trace.TraceInformation("AddToCart customer {0}", customerId);
        }

        public static void Purchase_Track(int orderId, decimal orderTotal)
        {
            Trace.TraceInformation("Purchase order {0} total {1}", orderId, orderTotal);
        }
    }
}
