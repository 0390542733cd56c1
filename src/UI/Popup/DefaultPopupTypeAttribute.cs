using System;

namespace UI.Popup
{
	/// <summary>
	/// Marks a <see cref="Popup"/> with a default <see cref="PopupType"/>.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class DefaultPopupTypeAttribute : Attribute
	{
		/// <summary>
		/// Only applies to the class it is placed on, because Inherited is false, so subclasses
		/// must declare their own.
		/// </summary>
		public DefaultPopupTypeAttribute(PopupType type)
		{
			this.Type = type;
		}

		public PopupType Type { get; private set; }
	}
}
