/// <summary>
/// Payload-free event that EndOfRoundDone dispatches when its animator state is entered.
/// </summary>
public sealed class EndOfRoundDoneEvent : GameEvent {}
