/*
 * Restricts a promotion to a user type, member levels and member tags. Both lists start empty, so
 * a missing key gives an empty list.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Cashier.Model.Promotion
{
    public class UserCondition
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("memberLevels")]
        public List<string> MemberLevels { get; set; } = new List<string>();

        [JsonProperty("memberTags")]
        public List<string> MemberTags { get; set; } = new List<string>();
    }
}
