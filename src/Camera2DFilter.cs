using UnityEngine;

public class Camera2DFilter : MonoBehaviour {
	public Shader shader;
	private Material m_Material;

	public void OnRenderImage(RenderTexture source, RenderTexture destination) {
		// The material is created on the first rendered frame, and HideAndDontSave keeps it out of
		// the hierarchy and out of saved scenes.
		if(m_Material == null){
			m_Material = new Material(shader);
			m_Material.hideFlags = HideFlags.HideAndDontSave;	
		}
		Graphics.Blit(source, destination, m_Material, 0);
	}

	// HideAndDontSave keeps the material from being unloaded, so the filter releases it itself.
	void OnDestroy() {
		if(m_Material != null) DestroyImmediate(m_Material);
	}
}
