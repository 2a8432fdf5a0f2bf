/// <summary>
/// Menu inputs: None is -1, so A is 0 and Count is 9.
/// </summary>
public enum MenuAction
{
    None = -1,
    A,
    B,
    X,
    Y,
    Left,
    Right,
    Up,
    Down,
    Start,
    Count
}
