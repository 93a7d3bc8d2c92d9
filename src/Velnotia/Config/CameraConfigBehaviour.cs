/*
 * Applies configured per-layer cull distances to the attached Camera once at Start. Layers without
 * an entry get 0, which Unity treats as using the far clip plane. If a layer is listed twice, the
 * later entry wins.
 */
namespace Velnotia.Config
{
    using UnityEngine;
    using UltimateSurvival;

	public class CameraConfigBehaviour : MonoBehaviour
	{

		private void Start()
        {
            var camera = GetComponent<Camera>();
			var cullingArray = new float[32];
            foreach (var l in MonoSingleton<GameController>.Instance.CameraConfigDataHolder.LayerSettings)
            {
                cullingArray[l.Layer.LayerIndex] = l.Distance; 
            }

		    camera.layerCullDistances = cullingArray;
		}
	}
}
