/*
 * Holds landing point transforms. GetTransform indexes the array directly, so pos must be 0 to
 * Length-1.
 */
using UnityEngine;

public class LandingCluster : MonoBehaviour
{

    [SerializeField]
    Transform[] landingPositions;

    public int GetTotalLandingPoints()
    {
        return landingPositions.Length;
    }


    public Transform GetTransform(int pos)
    {
        return landingPositions[pos];
    }






}
