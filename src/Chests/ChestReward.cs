namespace Chests
{
    /// <summary>
    /// One reward found in a chest: what gives it, how many, and its reward key.
    /// </summary>
    public class ChestReward
    {
        protected Rewards.Reward rewarder;
        protected int quantity;
        protected string id;

        public ChestReward(Rewards.Reward rewarder, int quantity, string id)
        {
            this.rewarder = rewarder;
            this.quantity = quantity;
            this.id = id;
        }
    }
}
