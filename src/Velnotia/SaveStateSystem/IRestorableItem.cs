using Velnotia.SaveStateSystem.Dto;

namespace Velnotia.SaveStateSystem
{
    /// <summary>
    /// A building piece component that writes its state into a save entry and is given that entry
    /// back on restore.
    /// </summary>
    public interface IRestorableItem<T>
    {
        T GetStorageData(BuildablePieceDto buildable);
        void RestoreData(T data);
    }
}
