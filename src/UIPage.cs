using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A page of the UI: a child of the UI object, shown while open. The hooks are run by UIManager.
/// </summary>
public class UIPage : MonoBehaviour
{
	public List<NavigatorAction>	m_navigator	= new List<NavigatorAction>();

	public virtual void OnOpen()
	{
	}

	public virtual void OnClose()
	{
	}

	public virtual void OnUpdate()
	{
	}
}
