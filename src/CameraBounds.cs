/*
 * Wraps the player horizontally across the screen by using a Replicant copy. Init zooms the camera
 * out to twice its starting orthographic size and measures ratioRight from playerRight's screen
 * position. Every Update converts the player's screen x into a 0–1 ratio. PositionReplicant places
 * the replicant on the far side past a threshold, and beyond 2% off screen it moves the player to
 * the replicant. Other scripts read the zoom values through the static _CB.
 */
using UnityEngine;

public class CameraBounds : MonoBehaviour
{
    [SerializeField]
    GameObject ActualPlayer;
    [SerializeField]
    GameObject Replicant;

    [SerializeField]
    Transform playerLeft;
    [SerializeField]
    Transform playerRight;
    Vector3 homeVector;

    /// <summary>
    /// World x that the right-hand mirror is worked around.
    /// </summary>
    float xCentre = +2.4f;

    float ratioRight;
    float defaultZoom;
    float maxZoom;

    /// <summary>
    /// Set in Awake, so the last instance to wake is the one others reach.
    /// </summary>
    public static CameraBounds _CB;

    // Start is called before the first frame update
    void Start()
    {

        Init();

    }

    // Update is called once per frame
    void Update()
    {
        FrameChecker();

    }

    void Awake()
    {
        _CB = this;
    }

    public float GetDefaultZoom()
    {
        return defaultZoom;
    }

    public float GetMaxZoom()
    {
        return maxZoom;
    }

    void Init()
    {
        homeVector = Replicant.transform.position;

        defaultZoom = Camera.main.orthographicSize;

        // The zoom starts at double; ColourFade later brings it back to default.
        maxZoom = defaultZoom * 2;

        Camera.main.orthographicSize = maxZoom;

        Vector3 posRight = Camera.main.WorldToScreenPoint(playerRight.position);
      
        // Example: if playerRight shows at 0.9 of the width, ratioRight = 1 - 0.9 - 0.5 = -0.4, so
        // the right threshold is 0.6 and the left one is 0.4.
        ratioRight = posRight.x / Camera.main.pixelWidth;
        ratioRight = 1 - ratioRight - 0.5f;

       

    }

    void FrameChecker()
    {
        
        Vector3 playerPos = Camera.main.WorldToScreenPoint(ActualPlayer.transform.position);

        // 0 is the left edge of the screen and 1 the right.
        float ratio = playerPos.x / Camera.main.pixelWidth;

      

        PositionReplicant(ratio);

    }

    void ResetReplicant()
    {
        Replicant.transform.position = homeVector;
    }

    void PositionReplicant(float ratio)
    {
        if (ratio > 1 + ratioRight)
        {

            // right condition

            Vector3 playerPos = new Vector3(Camera.main.pixelWidth / 1, ActualPlayer.transform.position.y, ActualPlayer.transform.position.z);
            playerPos = Camera.main.ScreenToWorldPoint(playerPos);

            Vector3 repPos = ActualPlayer.transform.position;
            // Right side: x becomes -(x - xCentre)/2, then adds how far the player is beyond the
            // world x of the right screen edge.
            repPos.x -= xCentre;
            repPos.x = repPos.x / 2.0f;
            repPos.x *= -1;

            repPos.x += (ActualPlayer.transform.position.x - playerPos.x);

            Replicant.transform.position = repPos;

            // Past 1.02 the player takes the replicant's position and the replicant goes home.
            if (ratio > 1.02f)
            {
                ResetReplicant();
                ActualPlayer.transform.position = repPos;
            }



        }
        else if (ratio < 0 - ratioRight)
        {

            // The last subtraction cancels the steps before it, so repPos.x ends up as the world x
            // of screen point width/(1 - ratio).
            Vector3 playerPos = new Vector3(Camera.main.pixelWidth / (1 - ratio), ActualPlayer.transform.position.y, ActualPlayer.transform.position.z);
            playerPos = Camera.main.ScreenToWorldPoint(playerPos);

            Vector3 repPos = ActualPlayer.transform.position;
            repPos.x *= -1;
            repPos.x *= 2;
            repPos.x += xCentre;
            repPos.x -= (repPos.x - playerPos.x);

            Replicant.transform.position = repPos;

            if (ratio < -0.02f)
            {
                ResetReplicant();
                ActualPlayer.transform.position = repPos;
            }



        }
        else if (homeVector != Vector3.zero)
        {
            ResetReplicant();
        }
    }
}
