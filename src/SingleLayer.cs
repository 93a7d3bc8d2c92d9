/*
 * Holds one serialized Unity layer index and gives the single-bit mask for it.
 */
using UnityEngine;

[System.Serializable]
public class SingleLayer
{
    [SerializeField]
    private int m_LayerIndex;

    public int LayerIndex {
        get { return m_LayerIndex; }
    }

    public void Set(int layerIndex)
    {
        // Only 1 to 31 are stored; any other value leaves the previous index unchanged.
        if (layerIndex > 0 && layerIndex < 32)
        {
            m_LayerIndex = layerIndex;
        }
    }

    public int Mask
    {
        get { return 1 << m_LayerIndex; }
    }
}
