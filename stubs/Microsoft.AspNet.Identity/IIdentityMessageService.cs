// Stands in for ASP.NET Identity, which is not available here: the message types that
// App_Start/IdentityConfig.cs implements (e-mail and SMS services).
using System.Threading.Tasks;

namespace Microsoft.AspNet.Identity
{
    public class IdentityMessage
    {
        public string Destination { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
    }

    public interface IIdentityMessageService
    {
        Task SendAsync(IdentityMessage message);
    }
}
