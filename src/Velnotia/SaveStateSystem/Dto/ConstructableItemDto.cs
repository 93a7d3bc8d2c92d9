/*
 * Save record for a constructable piece that adds a list of items and a list of int positions.
 * These are serialized under "items" and "positions" through private fields, while the public
 * Items and Positions are ignored by Json.NET so they are not written twice. Lists are kept by
 * reference.
 */
namespace Velnotia.SaveStateSystem.Dto
{
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using UltimateSurvival;
    using Velnotia.Dto;

    public class ConstructableItemDto : BuildablePieceDto
    {
        [JsonProperty("items")]
        private List<SimpleItemDto> _items;

        [JsonProperty("positions")]
        private List<int> _pos;

        public ConstructableItemDto()
        {
        }

        public ConstructableItemDto(string objName, Vector3Dto position, Vector3Dto rotation, List<SimpleItemDto> items, List<int> pos) : 
            base(objName, position, rotation)
        {
            _items = items;
            _pos = pos;
        }

        /// <summary>
        /// Leaves both lists null until Items and Positions are set.
        /// </summary>
        public ConstructableItemDto(string objName, Vector3Dto position, Vector3Dto rotation) 
            : base(objName, position, rotation)
        {

        }

        [JsonIgnore]
        public List<SimpleItemDto> Items
        {
            get { return _items; }
            set { _items = value; }
        }

        [JsonIgnore]
        public List<int> Positions
        {
            get { return _pos; }
            set { _pos = value; }
        }
    }
}
