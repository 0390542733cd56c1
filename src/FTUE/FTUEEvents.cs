/*
 * Defines the tutorial flow's event payloads, each deriving from GameEvent; the empty ones signal
 * by their type alone, and the rest expose public fields that their constructors fill in.
 */
namespace FTUE {
  public sealed class OutOfMovesEvent : GameEvent {}

  public sealed class ShowTutorialEvent : GameEvent {
    public string id;
    public bool disableLoadingOverlay;

    public ShowTutorialEvent(string id, bool disableLoadingOverlay) {
      this.id = id;
      this.disableLoadingOverlay = disableLoadingOverlay;
    }
  }

  /// <summary>
  /// Unlike most events here, this one and TutorialCompleteEvent are not sealed, so they can be
  /// subclassed.
  /// </summary>
  public class TutorialActiveEvent : GameEvent {
    public bool active;

    public TutorialActiveEvent(bool active) {
      this.active = active;
    }
  }

  public class TutorialCompleteEvent : GameEvent {}

  public sealed class TutorialPreloadEvent : GameEvent {}

  public sealed class PowerUpUsedEvent : GameEvent {
    public PowerUps.PowerUpType type;

    public PowerUpUsedEvent(PowerUps.PowerUpType type) {
      this.type = type;
    }
  }

  public sealed class PowerUpFilledEvent : GameEvent {
    public PowerUps.PowerUpType type;
    public bool fromPurchase;

    public PowerUpFilledEvent(PowerUps.PowerUpType type, bool fromPurchase) {
      this.type = type;
      this.fromPurchase = fromPurchase;
    }
  }

  public sealed class PowerUpCharacterReturnToBack : GameEvent {}
}
