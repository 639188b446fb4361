using UnityEngine;

/// <summary>
/// Small helpers on engine types used by the save, shuffle and particle code.
/// </summary>
public static class Extensions
{
    public static bool IsNaN(this Vector3 v)
    {
        return float.IsNaN(v.x) || float.IsNaN(v.y) || float.IsNaN(v.z);
    }

    public static float[] GetXYZ(this Vector3 v)
    {
        return new float[] { v.x, v.y, v.z };
    }

    public static Vector3 GetVector3(this Vector3 v, float[] xyz)
    {
        return new Vector3(xyz[0], xyz[1], xyz[2]);
    }

    public static void SetEmission(this ParticleSystem ps, bool on)
    {
        ParticleSystem.EmissionModule em = ps.emission;
        em.enabled = on;
    }
}
