// Stand-in for NGUI's two types that src/ names: a button, and a texture widget that shows a material.
using UnityEngine;

public class UIButton : MonoBehaviour { }

public class UITexture : MonoBehaviour {
	public Material material;
	public Shader shader;
}
