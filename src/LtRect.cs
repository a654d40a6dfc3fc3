/*
 * Holds a Unity Rect built from position and size.
 */
using UnityEngine;

public class LTRect {
	public Rect rect;

	public LTRect(float x, float y, float width, float height) { rect = new Rect(x, y, width, height); }
}
