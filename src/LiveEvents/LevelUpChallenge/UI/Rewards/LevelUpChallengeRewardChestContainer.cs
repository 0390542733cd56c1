using System.Collections.Generic;
using Animation;
using Sound;
using UnityEngine;

namespace LiveEvents.LevelUpChallenge.UI.Rewards
{
	/// <summary>
	/// Shows the chest for one tier and plays its opening, then reports back to the claim popup.
	/// </summary>
	public class LevelUpChallengeRewardChestContainer : MonoBehaviour
	{
		private const string OPEN_CHEST_TRIGGER = "Open";
		private const string OPEN_CHEST_SOUND = "ChestOpen";

		[SerializeField] private LevelUpChallengeRewardClaimPopup parentPopup;
		[SerializeField] private List<GameObject> rewardPrefabsList;
		[SerializeField] private GameObject openButton;

		private int threshold;
		private GameObject blockingAnimation;
		private GameObject chest;

		/// <summary>
		/// Initial setup, create and display the chest and button
		/// </summary>
		/// <param name="threshold">The threshold index, corresponding to the chest's level</param>
		public void Setup(LevelUpChallengeRewardClaimPopup parentPopup, int threshold)
		{
			this.parentPopup = parentPopup;
			this.threshold = threshold;
			CreateChest( threshold );
			DisplayButtons();
		}

		/// <summary>
		/// Does all the steps to open a chest
		/// </summary>
		public void Open()
		{
				// Registered before the trigger fires so the completion event cannot be missed.
				GlobalState.EventService.AddEventHandler<AnimationCompleteEvent>( OnOpenComplete );
				PlaySoundEvent.Dispatch( GlobalState.AssetService.LoadAsset<SoundDefinition>( OPEN_CHEST_SOUND ) );
				// Marks which object's completion counts, since the handler hears every
				// AnimationCompleteEvent.
				blockingAnimation = chest;
				chest.GetComponent<Animator>().SetTrigger( OPEN_CHEST_TRIGGER );
				// Hiding the button stops a second tap from registering the handler and triggering
				// the chest again.
				HideButtons();
		}

		/// <summary>
		/// Instantiate the chest prefab for level istance
		/// If not within the list then get the maximum one
		/// </summary>
		/// <param name="threshold">The threshold index, corresponding to the chest's level</param>
		private void CreateChest(int threshold)
		{
			// Setup may run more than once; the old chest is removed so only one stays under this
			// transform.
			if( chest != null )
			{
				Destroy( chest );
			}
			// Tiers past the list end reuse the last prefab, e.g. threshold 5 with 3 prefabs uses
			// index 2. An empty list gives index -1 and throws.
			if( threshold >= rewardPrefabsList.Count )
			{
				// set to maximum available definition if there are not enough defined in the asset
				threshold = rewardPrefabsList.Count - 1;
			}
			chest = Instantiate( rewardPrefabsList[threshold], transform, false ) as GameObject;
		}

		/// <summary>
		/// Event handler after the prefab ends its animation
		/// </summary>
		private void OnOpenComplete( AnimationCompleteEvent gameEvent )
		{
			// Other animations finishing are ignored; the handler stays registered until this
			// chest completes.
			if( gameEvent.gameObject == blockingAnimation )
			{
				GlobalState.EventService.RemoveEventHandler<AnimationCompleteEvent>( OnOpenComplete );
				parentPopup.OnChestOpen( threshold );
			}
		}

		/// <summary>
		/// Disables the button until it gets ready to be used
		/// </summary>
		private void HideButtons()
		{
			openButton.gameObject.SetActive( false );
		}

		/// <summary>
		/// Display the open/claim button
		/// </summary>
		private void DisplayButtons()
		{
			openButton.gameObject.SetActive( true );
		}
	}
}
