using System;
using GameConfig;

namespace Store
{
	/// <summary>
	/// A row of the coin store showing one store item.
	/// </summary>
	public interface IStoreItemEntry
	{
		void Initialize(StoreConfig.StoreItem storeItem, Service.StoreService store, string postfix, Action enableBlockAction,
			Action<string> onClickAction);
	}
}
