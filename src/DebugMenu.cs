/// <summary>
/// The debug menu's foldable groups. No debug menu is drawn, so every group stays folded.
/// </summary>
public class DebugMenu
{
	public static bool Group(string name)
	{
		return false;
	}
}
