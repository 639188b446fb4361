/*
 * Any trigger entry, whatever collider enters, reports this object to the InfinteFall, which
 * checks its tag.
 */
using UnityEngine;

public class Detection : MonoBehaviour
{

    [SerializeField]
    InfinteFall faller;

    void OnTriggerEnter2D()
    {
        faller.setPieceTop(this.gameObject);
    }
}
