/*
 * Shows a tile's MeshRenderer only during its window in a looping animation. The window runs from
 * StartTime to StartTime + Duration on a timer that wraps at TotalAnimationTime.
 */
using UnityEngine;

namespace Tiled2Unity
{
    public class TileAnimator : MonoBehaviour
    {
        public float StartTime = -1;
        public float Duration = -1;
        public float TotalAnimationTime = -1;
        private float timer;

        // Use this for initialization
        void Start()
        {
            timer = 0;
        }

        // Update is called once per frame
        void Update()
        {
            timer += Time.deltaTime;
            // Wraps the timer into the loop: with a total of 1.0, a timer of 2.3 becomes 0.3.
            while (timer > TotalAnimationTime)
            {
                timer -= TotalAnimationTime;
            }

            MeshRenderer renderer = gameObject.GetComponent<MeshRenderer> ();
            bool visible = renderer.enabled;

            // Touches renderer.enabled only when visibility actually has to change.
            if (timer >= StartTime && timer < (StartTime + Duration)) 
            {
                // Should be visible
                if( !visible ) 
                {
                    renderer.enabled = true;
                }
            }
            else
            {
                // Should be invisible
                if( visible ) 
                {
                    renderer.enabled = false;
                }
            }
        }
    }
}
