/*
 * Turns on Application.runInBackground at Start so the app keeps running unfocused.
 */
namespace Assets.Scripts
{
    using UnityEngine;

    public class RunInBg : MonoBehaviour
    {
        private void Start()
        {
            Application.runInBackground = true;
        }
    }
}
