using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

namespace Store.Payment
{
	/// <summary>
	/// A payment the store has processed, as the store analytics reads it.
	/// </summary>
	public interface IPaymentProcessor
	{
		Product Product { get; }
		IPurchaseReceipt Receipt { get; }
		string ResponseCode { get; }
		string TransactionID { get; }
		string MarketID { get; }
	}
}
