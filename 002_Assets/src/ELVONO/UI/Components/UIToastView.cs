/*
 * A short message shown over the chat for a few seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    public class UIToastView : MonoBehaviour
    {
        /// <summary>
        /// Seconds a message stays up after the latest Show call.
        /// </summary>
        private const float SHOW_SECONDS = 2f;

        [SerializeField]
        private Text messageLabel;

        private Coroutine hideRoutine;

        public void Show(string message)
        {
            messageLabel.text = message;
            gameObject.SetActive(true);
            // A second Show while a toast is up stops the earlier countdown, so the new message
            // still gets its full two seconds.
            if (hideRoutine != null)
            {
                StopCoroutine(hideRoutine);
            }
            // The object is activated above first, because a coroutine cannot be started on an
            // inactive object.
            hideRoutine = StartCoroutine(HideLater());
        }

        private IEnumerator HideLater()
        {
            yield return new WaitForSeconds(SHOW_SECONDS);
            // Cleared before hiding, so the next Show does not try to stop a finished routine.
            hideRoutine = null;
            gameObject.SetActive(false);
        }
    }
}
