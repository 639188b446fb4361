/*
 * On Awake, re-enables player collisions with the Ground and Default layers and fades the image
 * from opaque white to clear over 2 s. For the Intro type it also moves to the Intro audio
 * snapshot over 2 s.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class mainLevelFadeIn : MonoBehaviour {

    [SerializeField]
    private Image img = null;
    [SerializeField]
    private fadeTypes ftype = fadeTypes.None;
    private Color full = new Color(1, 1, 1, 1);
    enum fadeTypes { None, Intro };
   
      

    void Awake()
    {
        Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("Ground"), false);
        Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("Default"), false);
        img.color = full;
        img.CrossFadeAlpha(0f, 2f, false);
        if (ftype == fadeTypes.Intro)
        {
            SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Intro, 2f);


        }
    }
   
	
}
