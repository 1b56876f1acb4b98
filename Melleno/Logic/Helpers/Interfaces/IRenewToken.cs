/*
 * Declares one asynchronous step whose outcome is reported as a bool.
 */
using System.Threading.Tasks;

namespace Melleno.Logic.Helpers.Interfaces
{
    public interface IRenewToken
    {
        Task<bool> RunProccess();
    }
}
