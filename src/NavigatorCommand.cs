/// <summary>
/// Navigator commands numbered from 0, so None is the default value.
/// </summary>
public enum NavigatorCommand
{
    None,
    ChangePage,
    OpenPage,
    ClosePage,
    PageCommand,
    GameCommand,
    QuitApp,
    ChangePageFast
}
