/*
 * Request model holding one boolean, accepted, which is false until set.
 */
namespace Melleno.Models.ApiModels
{
    public class AcceptMessageRequest
    {
        public bool accepted { get; set; }
    }
}
