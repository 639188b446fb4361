using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The deity at the end: X walks the player to it, it awakens, the game is recorded as finished and
/// the credits start.
/// </summary>
public class DeityController : SoundBase
{
    [SerializeField]
    private Transform standPos;

    private void OnTriggerStay2D(Collider2D c)
    {
        if (c.tag == "Player" && PlayerInputs._PI.GetButtonXDown() && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
        {
            PlayerInfo._PI.SetState(PlayerInfo.playerStates.Shuffle);
            Shuffle._shuffle.ShuffleTowards(standPos.position, this);
        }
    }

    public void ReturnFromShuffle()
    {
        Play(0);
        SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Outro_Level_Deity_Talking, 1f);
        if (SteamManager.Initialized)
        {
            SteamAchivements._SA.AddAchievement(SteamAchivements.achivements.Deity);
        }
        SaveLoad.SaveEndGame();
        SceneManager.LoadScene("Credits");
    }
}
