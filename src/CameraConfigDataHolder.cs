/*
 * Editor-created asset holding the per-layer cull distances that CameraConfigBehaviour applies at
 * startup.
 */
using System.Collections.Generic;
using Velnotia.Config;
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(fileName = "CameraConfig", menuName = "Scriptables/Camera config", order = 3)]
public class CameraConfigDataHolder : ScriptableObject
{
    public List<LayerCullDistance> LayerSettings;
}
