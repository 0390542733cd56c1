/*
 * At the end of its first frame, shows or hides this object according to whether the quest service
 * is enabled.
 */
namespace Questing.UI
{
    using Util;

    using UnityEngine;

    public class QuestEnabler : MonoBehaviour
    {
        public QuestEnabler()
        {
        }

        public void Start()
        {
            FrameUtil.AtEndOfFrame(() => gameObject.SetActive(GlobalState.QuestService.Enabled));
        }
    }
}
