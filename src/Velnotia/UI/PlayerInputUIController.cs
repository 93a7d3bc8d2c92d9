/*
 * Handlers for the HUD buttons. Each one opens a window through WindowsUIConroller or
 * SettingsUIController, and the inventory, crafting and shop handlers first ask MyAdsManager to
 * show an ad of a given type with a fixed argument.
 */
using Velnotia;
using UnityEngine;
using UnityEngine.UI;

namespace Velnotia.UI
{
    public class PlayerInputUIController : AbstractUIController
    {
        // Singletone
        public static PlayerInputUIController I;

        void Awake ()
        {
            if(I != null && I != this)
            {
                Destroy (this);
                return;
            }
            I = this;
        }

        public void OnSettings()
        {
            SettingsUIController.I.Open();
            // The inventory is saved every time the settings window is opened from the HUD.
            InventoryStorage.I.Save();
        }

        public void OnOpenInventory()
        {
            MyAdsManager.Instance.ShowAdsWithArg(eMyAdsTypes.STATIC, "icu0_8");
            WindowsUIConroller.I.OpenInventory();
        }

        public void OnOpenCrafting()
        {
            MyAdsManager.Instance.ShowAdsWithArg(eMyAdsTypes.STATIC, "icu0_8");
            WindowsUIConroller.I.OpenCrafting();
        }

        public void OnOpenShop()
        {
            MyAdsManager.Instance.ShowAdsWithArg(eMyAdsTypes.VIDEO, "5");
            WindowsUIConroller.I.OpenShop();
        }

        public void OnOpenBuildable()
        {
            WindowsUIConroller.I.OpenBuildable();
        }
    }
}
