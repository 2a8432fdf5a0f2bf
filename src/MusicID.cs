/// <summary>
/// Music tracks: None is -1 and Default is 0, so Count is 1.
/// </summary>
public enum MusicID
{
    None = -1,
    Default,
    Count
}
