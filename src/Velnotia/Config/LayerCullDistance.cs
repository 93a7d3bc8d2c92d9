/*
 * Serializable pairing of one layer with the cull distance CameraConfigBehaviour assigns it.
 */
namespace Velnotia.Config
{
    [System.Serializable]
    public class LayerCullDistance
    {
        public SingleLayer Layer;

        public float Distance;
    }
}
