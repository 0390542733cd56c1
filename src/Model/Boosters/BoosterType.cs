namespace Model.Boosters
{
    /// <summary>
    /// The kinds of booster (the names the booster code and rewards use).
    /// </summary>
    public enum BoosterType
    {
        Hammer,
        Bomb,
        Fireworks
    }
}
