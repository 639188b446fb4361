using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map's archway icons: blue once found, white once their tablet is placed.
/// </summary>
public class MapControl : MonoBehaviour
{
    public enum Col { Blue, White }

    public static MapControl _MC;

    [SerializeField]
    private GameObject mapPanel;
    [SerializeField]
    private Image[] archIcons;
    [SerializeField]
    private Transform highlight;

    private Color blue = new Color(0.3f, 0.55f, 1f, 1f);

    private void Awake()
    {
        _MC = this;
    }

    public void SetArchColour(int arch, Col col)
    {
        archIcons[arch].color = (col == Col.Blue) ? blue : Color.white;
    }

    /// <summary>
    /// Shows the map with the highlight on the given arch.
    /// </summary>
    public void OpenMap(int arch)
    {
        mapPanel.SetActive(true);
        highlight.position = archIcons[arch].transform.position;
    }
}
