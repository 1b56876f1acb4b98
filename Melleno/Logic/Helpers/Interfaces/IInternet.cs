/*
 * Declares a connectivity check that answers true or false for a given URL.
 */
namespace Melleno.Logic.Helpers.Interfaces
{
    public interface IInternet
    {
        bool IsConnected(string url);
    }
}
