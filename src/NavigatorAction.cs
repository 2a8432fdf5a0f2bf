using System;

/// <summary>
/// One entry of a page's navigator: the command that runs with its parameter when its button is
/// pressed, while it is enabled.
/// </summary>
[Serializable]
public class NavigatorAction
{
	public NavigatorButton	m_button;
	public NavigatorCommand	m_command;
	public string			m_param		= string.Empty;
	public bool				m_enabled	= true;
}
