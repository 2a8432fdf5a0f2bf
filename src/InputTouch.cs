using UnityEngine;

public class InputTouch : MonoBehaviourSingleton<InputTouch>
{
	public void OnInit()
	{
	}

	/// <summary>
	/// Hands each touch or left click that begins this frame to the app.
	/// </summary>
	public void OnUpdate()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			if (touch.phase == TouchPhase.Began)
				App.instance.OnBeginTouch(new GameTouch(touch.fingerId, touch.position));
		}
		if (Input.GetMouseButtonDown(0))
			App.instance.OnBeginTouch(new GameTouch(-1, Input.mousePosition));
	}
}
