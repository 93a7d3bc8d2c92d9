/*
 * Generic contract for saving a state and later restoring it as T.
 */
namespace Velnotia.SaveStateSystem
{
    public interface ISaveSystem<T>
    {
        T TryRestoreState();
        void SaveState();
    }
}
