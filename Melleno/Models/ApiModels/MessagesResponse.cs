/*
 * One message record on top of BaseResponse. date and valid_to are nullable DateTime, so missing
 * values stay null instead of DateTime.MinValue.
 */
using Newtonsoft.Json;
using System;

namespace Melleno.Models.ApiModels
{
    public class MessagesResponse : BaseResponse
    {
        public int Id { get; set; }
        public MessageType Type { get; set; }

        public Show show { get; set; }

        public DateTime? date { get; set; }
        public DateTime? valid_to { get; set; }
        public string title { get; set; }
        public string desc { get; set; }
    }
}
