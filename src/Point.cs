/// <summary>
/// Serializable value type holding two float coordinates, which its constructor sets together.
/// </summary>
[System.Serializable]
public struct Point {
	public float x;
	public float y;

	public Point(float x, float y) {
		this.x = x;
		this.y = y;
	}
}
