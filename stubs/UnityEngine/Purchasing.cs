// Stand-in for the Unity engine (UnityEngine): plain .NET replacement so the game's scripts run; not the engine.
using System;

namespace UnityEngine.Purchasing
{
    public partial class ProductDefinition
    {
        public ProductDefinition(string id) { this.id = id; }
        public string id { get; private set; }
    }

    public partial class Product
    {
        public Product(ProductDefinition definition) { this.definition = definition; }
        public ProductDefinition definition { get; private set; }
    }
}

namespace UnityEngine.Purchasing.Security
{
    public partial interface IPurchaseReceipt
    {
        DateTime purchaseDate { get; }
    }
}
