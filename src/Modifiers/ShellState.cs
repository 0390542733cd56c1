/*
 * Shell states; ShellEventHandler sets its animator's "Open" bool from its initial one.
 */
namespace Modifiers
{
	public enum ShellState
	{
		Closed,
		Open
	}
}
