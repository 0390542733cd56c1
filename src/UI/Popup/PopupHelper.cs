/*
 * Shorthands over GlobalState.PopupService. Enqueue and EnqueueInFront build a bare PopupConfig
 * holding only the type, so it has empty action lists, no Next and Normal priority.
 */
namespace UI.Popup
{
	public static class PopupHelper
	{
		public static void Enqueue(PopupType type)
		{
			GlobalState.PopupService.Enqueue(new PopupConfig { Type = type });
		}

		public static void EnqueueInFront(PopupType type)
		{
			GlobalState.PopupService.EnqueueInFront(new PopupConfig { Type = type });
		}

		public static void EnqueueWithDelay(float delay, PopupConfig config)
		{
			GlobalState.PopupService.EnqueueWithDelay(delay, config);
		}
	}
}
