/// <summary>
/// Navigator buttons: None is 0 here, so A is 1 and Count is 9.
/// </summary>
public enum NavigatorButton
{
    None,
    A,
    B,
    X,
    Y,
    Left,
    Right,
    Up,
    Down,
    Count
}
