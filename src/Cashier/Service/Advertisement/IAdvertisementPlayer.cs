/*
 * Data classes that Json.NET fills from advertisement JSON, using the lowercase keys in the
 * JsonProperty attributes. An advertisement carries its number, module, clickability, its own
 * materials and an optional action, which has button text and its own materials.
 */
using Infrastructure.Enums;
using Newtonsoft.Json;
using System.Collections.Generic;


namespace Cashier.Service.Advertisement
{
    internal sealed class AdvertisementMaterialDto
    {
        [JsonProperty("position")]
        public AdvertisementMaterialPosition Position { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }
    }
    
    internal sealed class AdvertisementActionDto
    {
        public AdvertisementActionDto()
        {
            // Starting with an empty list means a payload that omits "materials" leaves an empty
            // list rather than null.
            Materials = new List<AdvertisementMaterialDto>();
        }

        [JsonProperty("buttonContent")]
        public string ButtonContent { get; set; }

        [JsonProperty("materials")]
        public List<AdvertisementMaterialDto> Materials { get; set; }
    }

    internal sealed class AdvertisementInfoDto
    {
        public AdvertisementInfoDto()
        {
            // As in the action class, an absent "materials" key leaves this list empty instead of
            // null.
            Materials = new List<AdvertisementMaterialDto>();
        }

        [JsonProperty("advertisementNo")]
        public string AdvertisementNo { get; set; }

        [JsonProperty("advertisementModule")]
        public AdvertisementModule AdvertisementModule { get; set; }

        [JsonProperty("canClick")]
        public bool CanClick { get; set; }

        [JsonProperty("materials")]
        public List<AdvertisementMaterialDto> Materials { get; set; }

        [JsonProperty("action")]
        public AdvertisementActionDto Action { get; set; }
    }
}
