/// <summary>
/// Type named by ttPingPongRotate.OnEnd; nothing in the game uses its members.
/// </summary>
internal class ttRotate {
}
