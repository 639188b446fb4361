/*
 * Sends a click on this element to MainMenuControls' back handling.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MainMenuControlsBack : MainMenuMouse
{
    public override void UseOnClick()
    {
        MainMenuControls._PM.CloseController();
    }
}
