/*
 * Newtonsoft.Json reads the byte[] FileContent from a base64 string, alongside the FileName text.
 */
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{ 
    public class FileResponse : BaseResponse
    {
        public byte[] FileContent { get; set; }
        public string FileName { get; set; }
    }
}
