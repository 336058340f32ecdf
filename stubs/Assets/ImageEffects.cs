// Stand-in for the camera image effects kit: the base class's material and the shared distortion routine.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour {
	public Shader shader;
	private Material m_Material;

	protected Material material {
		get {
			if (m_Material == null) {
				m_Material = new Material(shader);
			}
			return m_Material;
		}
	}
}

public static class ImageEffects {
	public static void RenderDistortion (Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius) {
		material.SetFloat("_Angle", angle);
		material.SetVector("_CenterRadius", new Vector2(center.x, center.y));
		material.SetVector("_Radius", radius);
		Graphics.Blit(source, destination, material);
	}
}
