/*
 * Base for list rows that show a friend. Setup writes the name and picture, falls back to a
 * default sprite when there is no image texture, and records the friend's ID.
 */
using UnityEngine;
using UnityEngine.UI;
using Social;

namespace UI.Popup
{
	public abstract class FriendEntry : MonoBehaviour
	{
		[SerializeField]
		protected Image profilePicture;
		[SerializeField]
		protected Text nameText;
		[SerializeField]
		protected Sprite defaultProfilePic;

		public string FriendID { get; private set; }

		public virtual void Setup(FriendData friendData)
		{
			nameText.text = friendData.Name;
			SetPicture(friendData.ID, friendData.Image);
		}

		protected void SetPicture(string friendID, Texture fbPic)
		{
			if(fbPic == null)
			{
                profilePicture.sprite = defaultProfilePic;
            }
			else
			{
				Rect rectFromPic = new Rect(0, 0, fbPic.width, fbPic.height);
				// The texture is cast to Texture2D and used whole, with a centred pivot and 100
				// pixels per unit.
				profilePicture.sprite = Sprite.Create(
					(Texture2D)fbPic, rectFromPic, new Vector2(0.5f, 0.5f), 100f);
			}

			FriendID = friendID;
		}
	}
}
