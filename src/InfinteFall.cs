using UnityEngine;

/// <summary>
/// Two shaft pieces swap places as the player falls, making the fall look endless.
/// </summary>
public class InfinteFall : MonoBehaviour
{

    /// <summary>
    /// Fixed reference spot the piece is measured from when shifting back up; the player moves
    /// with it.
    /// </summary>
    Vector3 pieceOnePos = new Vector3(-0.0004882813f, -28.802f, 0f);
    [SerializeField]
    GameObject piece1;
    bool pieceOneTop = true;

    Vector3 pieceTwoPos = new Vector3(-0.0004882813f, -49.923f, 0f);
    [SerializeField]
    GameObject piece2;
    bool pieceTwoTop = false;

    [SerializeField]
    GameObject guy;

    [SerializeField]
    GameObject mainCam;

    [SerializeField]
    Camera2DFollow fol;


    void CalculateJump(GameObject triggeredPiece, GameObject otherpiece)
    {
        

        Vector3 piecePos = triggeredPiece.transform.position;
        Vector3 v3player = guy.transform.position;

        float playerz = v3player.z;

        // z is left out of the distances and the player's z is put back later, so depth never
        // changes.
        piecePos.z = 0f;
        v3player.z = 0f;


        float dPiece = Vector3.Distance(piecePos, pieceOnePos);

        // The piece is lifted by its distance to the reference, and the player by the same, so the
        // player keeps their place in the piece.
        piecePos.y = piecePos.y + dPiece;
        v3player.y = v3player.y + dPiece;

        triggeredPiece.transform.position = piecePos;

        // done piece --> now camera


        Vector3 cameraPos = mainCam.transform.position;
        // The camera lands at the player's new height plus its old gap to the player, so the view
        // seems unbroken.
        cameraPos.y = v3player.y;
        cameraPos.y = cameraPos.y + Vector3.Distance(new Vector3(0, mainCam.transform.position.y, 0), new Vector3(0, guy.transform.position.y, 0));


        // Free mode lets the camera be placed directly instead of being pulled by the follower
        // during the jump.
        fol.FreeMode();
        fol.transform.position = cameraPos;


        v3player.z = playerz;
        // then change guy.
        guy.transform.position = v3player;

        fol.FollowMode();


        otherpiece.transform.position = pieceTwoPos;
      



    }

    public void setPieceTop(GameObject g)
    {

        // The flags make each piece act once in a row; a second hit on the same piece is ignored.
        if (g.tag == "Top")
        {
            if (!pieceOneTop)
            {
                CalculateJump(g, piece2);
                pieceOneTop = true;

                pieceTwoTop = false;


            }
        }
        else if (g.tag == "Bottom")
        {
            if (!pieceTwoTop)
            {
                CalculateJump(g, piece1);
                pieceOneTop = false;

                pieceTwoTop = true;
            }
        }
    }

}
