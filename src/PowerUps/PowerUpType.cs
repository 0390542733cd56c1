namespace PowerUps {
    /// <summary>
    /// The kinds of power-up a level's power-up buttons charge and fire.
    /// </summary>
    public enum PowerUpType {
        Triple
    }
}
