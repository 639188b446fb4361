using UnityEngine;

/// <summary>
/// Moves the player by where it is: walking and jumping when free, held in a lift's seat, left to a
/// vacuum lift, or flying inside a totem's circle.
/// </summary>
public class rbPhysics : MonoBehaviour
{
    public enum playerEnviromentalStatus { Normal, InLift, FinalLifts, VacuumLift, Flying }

    public static rbPhysics _rb;

    [SerializeField]
    float walkSpeed = 3f;
    [SerializeField]
    float jumpSpeed = 6f;
    [SerializeField]
    float gravity = 20f;
    [SerializeField]
    float flySpeed = 3f;

    playerEnviromentalStatus currentStatus = playerEnviromentalStatus.Normal;
    bool canMove = true;
    bool canJump = true;
    bool menuActive;
    bool jumping;
    float jumpVelocity;
    float groundY;
    Transform seat;
    CircleCollider2D flyZone;

    void Awake()
    {
        _rb = this;
    }

    public playerEnviromentalStatus GetEnviromentalStatus()
    {
        return currentStatus;
    }

    public void SetLiftMode()
    {
        currentStatus = playerEnviromentalStatus.InLift;
    }

    /// <summary>
    /// Leaves a lift or a vacuum lift.
    /// </summary>
    public void LeaveLiftMode()
    {
        currentStatus = playerEnviromentalStatus.Normal;
    }

    public void SetVacuumLiftMode()
    {
        currentStatus = playerEnviromentalStatus.VacuumLift;
    }

    public void SetFinalLift(Transform s)
    {
        seat = s;
        currentStatus = playerEnviromentalStatus.FinalLifts;
    }

    public void LeaveFinalLift()
    {
        currentStatus = playerEnviromentalStatus.Normal;
    }

    public void SetFlyZone(CircleCollider2D zone)
    {
        flyZone = zone;
        currentStatus = playerEnviromentalStatus.Flying;
        PlayerInfo._PI.SetState(PlayerInfo.playerStates.Flying);
    }

    public void LeaveFlyZone()
    {
        currentStatus = playerEnviromentalStatus.Normal;
        PlayerInfo._PI.SetState(PlayerInfo.playerStates.Normal);
    }

    public void SetMenuActive()
    {
        menuActive = true;
    }

    public void SetMenuInactive()
    {
        menuActive = false;
    }

    public void SetCanMove(bool b)
    {
        canMove = b;
    }

    public void SetJump(bool b)
    {
        canJump = b;
    }

    void FixedUpdate()
    {
        if (currentStatus != playerEnviromentalStatus.Normal)
            jumping = false;
        switch (currentStatus)
        {
            case playerEnviromentalStatus.Normal:
                Walk();
                break;
            case playerEnviromentalStatus.InLift:
                transform.position = LiftController._lc.PlayerSeatedPos.transform.position;
                break;
            case playerEnviromentalStatus.FinalLifts:
                transform.position = seat.position;
                break;
            case playerEnviromentalStatus.Flying:
                Fly();
                break;
            // VacLift moves the player itself.
            case playerEnviromentalStatus.VacuumLift:
                break;
        }
    }

    void Walk()
    {
        Vector3 pos = transform.position;
        if (canMove && !menuActive)
        {
            pos.x += PlayerInputs._PI.GetLHorizontal() * walkSpeed * Time.deltaTime;
            if (canJump && !jumping && PlayerInputs._PI.GetButtonADown())
            {
                jumping = true;
                jumpVelocity = jumpSpeed;
                groundY = pos.y;
            }
        }
        // A jump rises and falls back to the height it started from.
        if (jumping)
        {
            pos.y += jumpVelocity * Time.deltaTime;
            jumpVelocity -= gravity * Time.deltaTime;
            if (pos.y <= groundY)
            {
                pos.y = groundY;
                jumping = false;
            }
        }
        transform.position = pos;
    }

    /// <summary>
    /// X lands once the zone's input delay is over. Read after the physics step, so a totem's
    /// trigger, which reads the same X, still finds the player flying and does not take off again.
    /// </summary>
    void Update()
    {
        if (currentStatus != playerEnviromentalStatus.Flying)
            return;
        FlyTotemZone zone = flyZone.GetComponent<FlyTotemZone>();
        if (PlayerInputs._PI.GetButtonXDown() && !zone.isDelayed())
        {
            zone.StopFlying();
        }
    }

    /// <summary>
    /// Both stick axes move the player, kept inside the zone's circle. Positive vertical is down,
    /// as in the menus.
    /// </summary>
    void Fly()
    {
        Vector3 pos = transform.position;
        pos.x += PlayerInputs._PI.GetLHorizontal() * flySpeed * Time.deltaTime;
        pos.y -= PlayerInputs._PI.GetLVertical() * flySpeed * Time.deltaTime;

        Vector3 centre = flyZone.transform.position + (Vector3)flyZone.offset;
        centre.z = pos.z;
        Vector3 fromCentre = pos - centre;
        if (fromCentre.magnitude > flyZone.radius)
        {
            pos = centre + fromCentre / fromCentre.magnitude * flyZone.radius;
        }
        transform.position = pos;
    }
}
