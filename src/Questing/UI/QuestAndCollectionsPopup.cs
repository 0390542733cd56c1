/*
 * Opens on the quests tab or the collections tab by simulating a click on the matching button
 * during setup.
 */
namespace Questing.UI
{
    using global::UI.Popup;

    using UnityEngine;
    using UnityEngine.UI;

    public class QuestAndCollectionsPopup : Popup
    {
        [SerializeField]
        private Button questButton;

        [SerializeField]
        private Button collectionsButton;

        public QuestAndCollectionsPopup()
        {
        }

        public override void Setup(PopupConfig config)
        {
            base.Setup(config);

            // Any type other than Quests selects collections.
            if (config.Type == PopupType.Quests)
            {
                questButton.onClick.Invoke();
            }
            else
            {
                collectionsButton.onClick.Invoke();
            }
        }

        public void Close(string taskID)
        {
            // Records the task ID on the popup before the regular close.
            this.taskID = taskID;
            Close();
        }
    }
}
