/// <summary>
/// The ways a placed item is moved on the floor (PaintMgr.MovePaintItem): forward is away from the
/// camera, back towards it.
/// </summary>
public enum MoveDirection
{
    None,
    Forward,
    Back,
    Left,
    Right,
}
