using UnityEngine;

/// <summary>
/// Floating label: draws value in its colour above its object, rising, then removes itself.
/// </summary>
public class Point : MonoBehaviour {

	public string value;
	private Color colour = Color.white;
	private float lifeTime = 1.5f;
	private float age;

	// Update is called once per frame
	void Update () {
		age += Time.deltaTime;
		if (age >= lifeTime) {
			Destroy(this);
		}
	}

	void OnGUI () {
		if (Camera.main == null) {
			return;
		}
		Vector3 screenPos = Camera.main.WorldToScreenPoint(transform.position + new Vector3(0, 2 + age, 0));
		GUI.color = colour;
		GUI.Label(new Rect(screenPos.x, Screen.height - screenPos.y, 100, 20), value);
	}

	public void UseColour (Color c) {
		colour = c;
	}
}
