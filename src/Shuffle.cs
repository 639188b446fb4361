/*
 * Walks the player in a straight line to a point while movement is disabled, then hands control
 * back to the interaction script that asked. ShuffleTowards records which of five script types the
 * caller is and starts a coroutine that moves the player at about one unit per second. The
 * coroutine plays the run animation facing the direction of travel. On arrival it turns movement
 * back on and calls that script's ReturnFromShuffle. Only one caller is tracked at a time, in
 * current and currentType.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shuffle : MonoBehaviour
{
    public static Shuffle _shuffle;

    enum ScriptType
    {
        None, Pads, ArchLock, SmallPlatformLifter, LargePlatformLifter, Awaken
    }

    ScriptType currentType = ScriptType.None;

    MonoBehaviour current;

    private float shuffleTime = 0.5f;

    WaitForFixedUpdate wfu = new WaitForFixedUpdate();

    void Awake()
    {
        _shuffle = this;
    }

    public void ShuffleTowards(Vector3 d, MonoBehaviour s)
    {
        rbPhysics._rb.SetCanMove(false);
        // Matches the exact type, so any other script type leaves currentType unchanged.
        if(s.GetType() == typeof(Pads)) {
            currentType = ScriptType.Pads;
        } else  if(s.GetType() == typeof(ArchLock)) {
            currentType = ScriptType.ArchLock;
        } else  if(s.GetType() == typeof(SmallPlatformLifter)) {
            currentType = ScriptType.SmallPlatformLifter;
        }else if(s.GetType() == typeof(LargePlatformController)) {
            currentType = ScriptType.LargePlatformLifter;
        }else if(s.GetType() == typeof(DeityController)) {
            currentType = ScriptType.Awaken;
        }
        current = s;
        StartCoroutine(walkToDestination(d, shuffleTime));
    }

    IEnumerator walkToDestination(Vector3 d, float t)
    {
        Vector3 startPos = PlayerInfo._PI.transform.position;
        // Both ends are pinned to z -1.5, so the walk only moves in x and y.
        startPos.z = -1.5f;
        d.z = -1.5f;
        float amount = 0;
        float distance = Vector3.Distance(d, startPos);
        float directionCheck = d.x - startPos.x;
        // A target straight above or below leaves the current animation unchanged.
        if(directionCheck > 0f) {
            PlayerAnimationController._pac.UseCustomAnimation(true, PlayerAnimationController.playerAnimations.Running, true);
        } else   if (directionCheck < 0f) {
            PlayerAnimationController._pac.UseCustomAnimation(true, PlayerAnimationController.playerAnimations.Running, false);
        }
        // The duration equals the distance; for example, 3 units takes 3 seconds.
        t = distance / 1f;
        float tmax = t;
        while (amount < 1) {
            // Rises from 0 toward 1 as t falls; with tmax 3 and t 1.5, amount is 0.5.
            amount = 1 - (1 / tmax * t);
            Vector3 temp = Vector3.Lerp(startPos, d, amount);
            // At zero distance tmax is 0 and amount becomes NaN, so the position is left alone and
            // the loop ends on its next check.
            if (!temp.IsNaN()) {
                PlayerInfo._PI.transform.position = temp;
            }
            t -= Time.deltaTime;
            yield return wfu;
        }
        PlayerAnimationController._pac.UseCustomAnimation(false);
        rbPhysics._rb.SetCanMove(true);
        // Movement is turned back on before the callback, so the caller's ReturnFromShuffle runs
        // with the player free to move.
        switch (currentType) {
            case ScriptType.Pads:
                PlayerInfo._PI.SetState(PlayerInfo.playerStates.Normal);
                ((Pads)current).ReturnFromShuffle();
                break;
            case ScriptType.ArchLock:
                ((ArchLock)current).ReturnFromShuffle();
                break;
            case ScriptType.SmallPlatformLifter:
                ((SmallPlatformLifter)current).ReturnFromShuffle();
                break;
            case ScriptType.LargePlatformLifter:
                ((LargePlatformController)current).ReturnFromShuffle();
                break;
            case ScriptType.Awaken:
                ((DeityController)current).ReturnFromShuffle();
                break;
            case ScriptType.None:
                break;

        }
        current = null;
        currentType = ScriptType.None;
    }
}
