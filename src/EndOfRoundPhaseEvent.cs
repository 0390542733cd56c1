/// <summary>
/// Pooled event naming one end-of-round activity; Dispatch takes a pooled instance, sets Activity,
/// and dispatches it.
/// </summary>
public sealed class EndOfRoundPhaseEvent : GameEvent {

  public EndOfRoundActivity Activity { get; private set; }

  public static void Dispatch( EndOfRoundActivity activity ) {

    var es = GlobalState.EventService;

    var evt = es.GetPooledEvent<EndOfRoundPhaseEvent>();

    evt.Activity = activity;

    es.DispatchPooled( evt );
  }

}
