using UnityEngine;
using UnityEngine.UI;

namespace LiveEvents.UI
{
    /// <summary>
    /// Style asset of an event popup ("LiveEvents/PopupModifiers/&lt;popupModifier&gt;"): the header
    /// and title outline colours, the progress bar colour and the timer put into the popup.
    /// </summary>
    public class PopBubblesEventModifier : ScriptableObject
    {
        [SerializeField] private Color headerColor = Color.white;
        [SerializeField] private Color titleOutline = Color.black;
        [SerializeField] private Color progressBarColor = Color.white;
        [SerializeField] private GameObject timerPrefab;

        public void Setup(PopBubbleEventPopup popup)
        {
            popup.SetHeaderColor(headerColor);
            popup.SetTitleOutline(titleOutline);
            GameObject timer = Instantiate(timerPrefab, popup.timerContainer, false) as GameObject;
            popup.SetTimer(timer.GetComponent<LiveEventUITimer>());
        }

        public void SetupProgressBarColor(Image imageFill)
        {
            imageFill.color = progressBarColor;
        }
    }
}
