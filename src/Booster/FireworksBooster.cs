/*
 * In-game booster button whose only addition is giving "fireworks" as its booster name.
 */
namespace Booster
{
    public sealed class FireworksBooster : InGameBoosterButton
    {
        public FireworksBooster()
        {
        }

        protected override string BoosterName
        {
            get
            {
                return "fireworks";
            }
        }
    }
}
