/*
 * Wires the Buttons and Toggles found under this object at Start, inactive ones included, to
 * dispatch the UIClick sound.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sound
{
    public sealed class UISoundEnabler : MonoBehaviour
    {
        public void Start()
        {
            var buttons = GetComponentsInChildren<Button>(true);
            foreach (var button in buttons)
            {
                button.onClick.AddListener(PlayUISound);
            }

            var toggles = GetComponentsInChildren<Toggle>(true);
            foreach (var toggle in toggles)
            {
                // The bool is ignored, so turning a toggle on and turning it off both play the
                // click.
                toggle.onValueChanged.AddListener(b => { PlayUISound(); });
            }
        }

        public void PlayUISound()
        {
            PlaySoundEvent.Dispatch(GlobalState.AssetService.LoadAsset<SoundDefinition>("UIClick"));
        }
    }
}
