// Stand-in for the NGUI interface kit: the widget members that the game's scripts call. Taps and
// hovering come from the host (Host.Tap, UICamera.hoveredObject); nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
	public Color color = Color.white;
}

public class UISprite : MonoBehaviour
{
	public Color color = Color.white;
}

public class UIToggle : MonoBehaviour
{
	public bool value;

	// A tap flips the toggle, as NGUI's toggle does.
	void OnClick() { value = !value; }
}

public class UICamera : MonoBehaviour
{
	public enum ControlScheme { Mouse, Touch, Controller }

	public static ControlScheme currentScheme = ControlScheme.Touch;
	public static GameObject hoveredObject;

	public static bool IsHighlighted(GameObject go) { return hoveredObject == go; }
}
