using UnityEngine;

/// <summary>
/// The outdoor snow, stopped while the player is inside.
/// </summary>
public class SnowEffects : MonoBehaviour
{
    public static SnowEffects _Snow;

    [SerializeField]
    private ParticleSystem snow;

    private void Awake()
    {
        _Snow = this;
    }

    public void SetSnowTrigger(bool on)
    {
        snow.SetEmission(on);
    }
}
