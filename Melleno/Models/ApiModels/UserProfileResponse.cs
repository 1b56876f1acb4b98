/*
 * Extends BaseResponse with a user's id, contact and firm string fields and a validity window.
 */
using System;

namespace Melleno.Models.ApiModels
{
    public class UserProfileResponse : BaseResponse
    {
        public string userid { get; set; }

        /// <summary>
        /// valid_from and valid_to are nullable DateTime, so a missing bound stays null rather than
        /// defaulting to DateTime.MinValue.
        /// </summary>
        public DateTime? valid_from{ get; set; }

        public DateTime? valid_to { get; set; }

        public string name { get; set; }

        public string phone { get; set; }

        public string email { get; set; }

        public string firmname { get; set; }

        public string regnum { get; set; }

        public string headquarters { get; set; }

        public string firm_phone { get; set; }
        public string firm_email { get; set; }
    }

       
}
