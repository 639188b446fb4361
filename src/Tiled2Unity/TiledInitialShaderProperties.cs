using UnityEngine;

namespace Tiled2Unity
{
    public class TiledInitialShaderProperties : MonoBehaviour
    {
		[Range(0.0f, 1.0f)]
		public float InitialOpacity = 1.0f;

		// Rather than Start() we want Awake() when we set initial values
        void Awake()
        {
            MeshRenderer renderer = gameObject.GetComponent<MeshRenderer>();
			// Opacity 1 leaves the material alone; otherwise a white tint carries only the alpha.
			if (this.InitialOpacity != 1.0f && renderer.material.HasProperty("_Color"))
            {
                renderer.material.SetColor("_Color", new Color(1, 1, 1, this.InitialOpacity));
            }
        }
    }
}
