/*
 * Turns the Escape key, which the Android back button raises in Unity, into a click on one
 * registered UI button.
 */
using UnityEngine;

namespace VeltaRo
{
    public class AndroidBackButtonHandler : MonoBehaviour
    {
        // registered buttons scripts
        // ReSharper disable once InconsistentNaming
        public static UnityEngine.UI.Button ActionButton;

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnBackButtonPressed();
            }
        }

        private void OnBackButtonPressed()
        {
            // test existence
            if (ActionButton != null && ActionButton.isActiveAndEnabled) ActionButton.onClick.Invoke();
        }

        public void RegisterActionButton(UnityEngine.UI.Button btn)
        {
            ActionButton = btn;
        }
    }
}
