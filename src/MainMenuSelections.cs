/*
 * Hovering over or clicking a menu element selects or activates it in MainMenuControls. Leaving
 * qItem as Null marks a main-menu item; any other value makes the element a new-game question
 * answer. Clicks call PlayerInfo.setKeyboard first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MainMenuSelections : MainMenuMouse 
{
    [SerializeField]
    MainMenuControls.selectedItems sItem;
    [SerializeField]
    MainMenuControls.QuestionItems qItem = MainMenuControls.QuestionItems.Null;


    public override void UseOnEnter()
    {
        if (qItem == MainMenuControls.QuestionItems.Null)
        {
            MainMenuControls._PM.Select(sItem);
        }
        else
        {
            MainMenuControls._PM.Select(qItem);
        }


    }

    public override void UseOnClick()
    {
        PlayerInfo._PI.setKeyboard();
        if (qItem == MainMenuControls.QuestionItems.Null)
        {
            MainMenuControls._PM.SelectClick();
        }
        else
        {
            MainMenuControls._PM.SelectQuestionClick();
        }
    }
}
