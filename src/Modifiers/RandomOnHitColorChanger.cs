using System.Collections.Generic;

namespace Modifiers
{
	/// <summary>
	/// Gives a dice bubble its starting colour and the colours it changes between when hit.
	/// </summary>
	public class RandomOnHitColorChanger : BubbleModelBehaviour
	{
		private BubbleColor initialColor;
		private List<BubbleColor> colors = new List<BubbleColor>();

		public void SetInitialColor(BubbleColor color)
		{
			initialColor = color;

			if (Model != null)
			{
				Model.Color = color;
			}
		}

		public void SetColorList(List<BubbleColor> colorList)
		{
			colors = colorList;
		}

		protected override void AddListeners()
		{
			Model.Color = initialColor;
		}
	}
}
