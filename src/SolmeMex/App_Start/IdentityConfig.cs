/*
 * Two Identity message services that accept a message and return an already completed task without
 * sending anything.
 */
using System.Threading.Tasks;
using Microsoft.AspNet.Identity;

namespace SolmeMex
{

    public class EmailService : IIdentityMessageService
    {
        public Task SendAsync(IdentityMessage message)
        {
            return Task.FromResult(0);
        }
    }

    public class SmsService : IIdentityMessageService
    {
        public Task SendAsync(IdentityMessage message)
        {
            return Task.FromResult(0);
        }
    }

}
