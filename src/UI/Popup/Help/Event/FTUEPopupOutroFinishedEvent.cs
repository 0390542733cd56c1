/*
 * Defines an empty, sealed game event whose type alone carries the message.
 */
namespace UI.Popup.Help.Event
{
	public sealed class FTUEPopupOutroFinishedEvent : GameEvent
	{

	}
}
