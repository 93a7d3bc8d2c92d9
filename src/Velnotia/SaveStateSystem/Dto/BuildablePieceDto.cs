/*
 * Base save record of a placed piece: object name, position and Euler rotation as
 * BuildableSaveSystem records them. The empty constructor lets Json.NET create a blank instance.
 */
namespace Velnotia.SaveStateSystem.Dto
{
    using Newtonsoft.Json;

    public class BuildablePieceDto
    {
        [JsonProperty]
        public string objName;

        [JsonProperty]
        public Vector3Dto position;

        [JsonProperty]
        public Vector3Dto rotation;

        public BuildablePieceDto()
        {
        }

        public BuildablePieceDto(string objName, Vector3Dto position, Vector3Dto rotation)
        {
            this.objName = objName;
            this.position = position;
            this.rotation = rotation;
        }
    }
}
