// Stand-ins for two add-ons of the game, with only what the scripts use: EasyTouch's Gesture, what
// a swipe message carries, and NGUI's UIAnchor, which places a widget at an offset of the screen.
using UnityEngine;

public class Gesture
{
	public Vector2 position;
}

public class UIAnchor : MonoBehaviour
{
	public Vector2 relativeOffset;
}
