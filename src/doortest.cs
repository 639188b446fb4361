using UnityEngine;
using UnityEngine.SceneManagement;

public class doortest : MonoBehaviour
{
    /// <summary>
    /// The field is never read and Start is empty, so this component has no effect on the scene.
    /// </summary>
    SceneManager sm;
    // Start is called before the first frame update
    void Start()
    {

    }

}
