using System.Collections.Generic;
using System.Linq;

namespace Rewards {
    /// <summary>
    /// Collection pieces drawn at random from all collection items; applying it collects the
    /// pieces drawn.
    /// </summary>
    public sealed class CollectionQualityReward : CollectionReward {
        public Dictionary<string, int> Pieces { get; private set; }

        public CollectionQualityReward() {
            Pieces = new Dictionary<string, int>();
        }

        /// <summary>
        /// Draws quantity pieces; the same item may come more than once.
        /// </summary>
        public void GeneratePieces(int quantity) {
            var items = GlobalState.Collectables.Sets.SelectMany(set => set.Items).ToList();
            Pieces = new Dictionary<string, int>();
            for (int i = 0; i < quantity; i++) {
                string itemID = items[UnityEngine.Random.Range(0, items.Count)].ID;
                int count;
                Pieces.TryGetValue(itemID, out count);
                Pieces[itemID] = count + 1;
            }
        }

        public override void Apply(int count) {
            foreach (var piece in Pieces) {
                GlobalState.Collectables.Collect(piece.Key, piece.Value);
            }
        }
    }
}
