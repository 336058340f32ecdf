/*
 * Uses the same distortion path as the twirl effect, handing angle, center and radius to
 * ImageEffects.RenderDistortion; only the default radius differs, at 0.4.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu ("Image Effects/Vortex")]
public class VortexEffect : ImageEffectBase {

	public Vector2 radius = new Vector2(0.4f, 0.4f);
	public float angle = 50.0f;
	
	public Vector2 center = new Vector2(0.5f, 0.5f);
	
	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		ImageEffects.RenderDistortion (material, source, destination, angle, center, radius);
	}
}
