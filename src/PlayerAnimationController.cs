using UnityEngine;

/// <summary>
/// Sets the player's animator flags and the sprite's facing.
/// </summary>
public class PlayerAnimationController : MonoBehaviour
{
    public enum playerAnimations { Running }

    public static PlayerAnimationController _pac;

    [SerializeField]
    Animator anim;
    [SerializeField]
    SpriteRenderer sr;

    int tabletCode = Animator.StringToHash("TabletMode");

    void Awake()
    {
        _pac = this;
    }

    public void SetTabletMode(bool b)
    {
        anim.SetBool(tabletCode, b);
    }

    /// <summary>
    /// Plays the named animation in place of the input-driven ones; facing changes only while in use.
    /// </summary>
    public void UseCustomAnimation(bool use, playerAnimations a = playerAnimations.Running, bool faceRight = true)
    {
        anim.SetBool(Animator.StringToHash(a.ToString()), use);
        if (use)
        {
            sr.flipX = !faceRight;
        }
    }
}
