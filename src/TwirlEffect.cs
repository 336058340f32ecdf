/*
 * Distorts each rendered frame by passing this component's angle, center and radius, with the base
 * class material, to the shared ImageEffects distortion routine.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu ("Image Effects/Twirl")]
public class  TwirlEffect : ImageEffectBase {

	public Vector2 radius = new Vector2(0.3f, 0.3f);
	public float angle = 50.0f;

	public Vector2 center = new Vector2(0.5f, 0.5f);

	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		ImageEffects.RenderDistortion (material, source, destination, angle, center, radius);
	}
}
