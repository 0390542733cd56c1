/// <summary>
/// Names a bubble's extra state: none, or Invincible.
/// </summary>
public enum BubbleSubState
{
	None,
	Invincible
}
