namespace Rewards {
    /// <summary>
    /// Something the player can be given, count times.
    /// </summary>
    public interface Reward {
        void Apply(int count);

        string GetAssetName();
    }
}
