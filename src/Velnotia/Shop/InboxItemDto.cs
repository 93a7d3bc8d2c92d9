/*
 * Shop inbox entry serialized with the JSON names Id, itemName, itemCount and gameSku. The empty
 * constructor gives Json.NET a blank instance to fill.
 */
namespace Velnotia.Shop
{
    using Newtonsoft.Json;

    public class InboxItemDto
    {
        [JsonProperty("Id")]
        public int Id;

        [JsonProperty("itemName")]
        public string ItemName;

        [JsonProperty("itemCount")]
        public int ItemCount;

        [JsonProperty("gameSku")]
        public string GameSku;

        public InboxItemDto(int id, string name, int count, string gameSku)
        {
            Id = id;
            ItemName = name;
            ItemCount = count;
            GameSku = gameSku;
        }

        public InboxItemDto()
        {
        }

        /// <summary>
        /// The text leaves out GameSku, e.g. "InboxItemDto Id:3, itemName: Wood, itemCount: 10".
        /// </summary>
        public override string ToString()
        {
            return string.Format("InboxItemDto Id:{0}, itemName: {1}, itemCount: {2}", Id, ItemName, ItemCount);
        }
    }
}
