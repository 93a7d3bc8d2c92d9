/*
 * Features that developer mode can turn on, one per value.
 */
namespace Velnotia.Core.DevMode
{
    public enum DevModeFeature
    {
        QuickResourcesRespawn,
    }
}
