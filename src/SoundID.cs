/// <summary>
/// Sound effects: None is -1, DoorOpen is 0 and Count is 7.
/// </summary>
public enum SoundID
{
    None = -1,
    DoorOpen,
    DoorClose,
    GunShot,
    Laugh,
    VoiceNoPanic,
    DieSickM,
    DieSickF,
    Count
}
