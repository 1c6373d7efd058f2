using UnityEngine;

public class Platform : MonoBehaviour {
	public static readonly float width = 0.72f;

	private float top;
	private float bottom;

	///<summary>
	/// The upper part hangs down to y = top, the lower part stands up to y = bottom.
	///</summary>
	public void Set(float top, float bottom) {
		this.top = top;
		this.bottom = bottom;
		transform.FindChild("Top").position = new Vector3(transform.position.x, top, 0);
		transform.FindChild("Bottom").position = new Vector3(transform.position.x, bottom, 0);
	}

	public bool Collide(Chick chick) {
		Vector3 position = chick.transform.position;
		if (Mathf.Abs(position.x - transform.position.x) >= width / 2 + Chick.width / 2) {
			return false;
		}
		return position.y + Chick.height > top || position.y < bottom;
	}
}
