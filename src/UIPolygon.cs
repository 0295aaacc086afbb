/*
 * An Image that accepts raycasts only inside its object's PolygonCollider2D, turning the screen
 * point into a world point with the event camera first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIPolygon : Image {
	PolygonCollider2D _polygon;
	PolygonCollider2D polygon {
		get {
			if (_polygon == null) {
				_polygon = GetComponent<PolygonCollider2D>();
			}
			return _polygon;
		}
	}
	public override bool IsRaycastLocationValid (Vector2 screenPoint, Camera eventCamera) {
		bool re = polygon.OverlapPoint (eventCamera.ScreenToWorldPoint(screenPoint));
		return re;
	}

}
