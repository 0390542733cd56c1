namespace Social
{
	/// <summary>
	/// How a Facebook call ended: Success, or why it did not succeed.
	/// </summary>
	public enum FBEventType
	{
		Success,
		Cancelled,
		Error
	}
}
