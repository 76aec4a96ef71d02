// Stand-in for the EasyTouch gesture kit: a finished drag becomes a swipe along its longer axis.
using System;
using UnityEngine;

public class Gesture { public EasyTouch.SwipeType swipe; }

public static class EasyTouch {
	public enum SwipeType { Left, Right, Up, Down }
	public static event Action<Gesture> On_SwipeEnd;
	public static void EndDrag(Vector2 start, Vector2 end) {
		float dx = end.x - start.x, dy = end.y - start.y;
		var swipe = Math.Abs(dx) > Math.Abs(dy) ? (dx < 0 ? SwipeType.Left : SwipeType.Right) : dy < 0 ? SwipeType.Down : SwipeType.Up;
		On_SwipeEnd?.Invoke(new Gesture { swipe = swipe });
	}
}
