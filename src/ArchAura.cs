using UnityEngine;

/// <summary>
/// The aura of an archway not yet found: entering it discovers the archway and shows it in the
/// inventory, and the aura goes.
/// </summary>
public class ArchAura : MonoBehaviour
{
    [SerializeField]
    private TabletManager.TabletType arch;

    private void OnTriggerEnter2D(Collider2D c)
    {
        if (c.tag == "Player" && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
        {
            TabletManager._tm.DiscoverArch(arch);
            CanvasInventory._CVI.FoundArch(arch);
            CanvasInventory._CVI.OpenInventoryFound();
            gameObject.SetActive(false);
        }
    }

    public void LoadFromSave(TabletManager.TabletType t)
    {
        if (t == arch)
        {
            gameObject.SetActive(false);
        }
    }
}
