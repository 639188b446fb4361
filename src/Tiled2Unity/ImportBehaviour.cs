/*
 * Logs an error every frame while it stays in a scene, naming ImportName and this object.
 */
using UnityEngine;

namespace Tiled2Unity
{
    public class ImportBehaviour : MonoBehaviour
    {
        public string ImportName;

        void Update()
        {
            Debug.LogErrorFormat("ImportBehaviour {0} left in scene after importing. Check if import was successful and remove this object from scene {1}", ImportName, gameObject.name);
        }
    }
}
