/*
 * Has no members, so deserializing any JSON object into it keeps nothing.
 */
namespace Melleno.Models.ApiModels
{
    public class NoResponse
    {
            
    }
}
