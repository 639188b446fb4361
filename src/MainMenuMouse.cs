/*
 * Turns UI pointer events into two virtual hooks that subclasses override: UseOnEnter for hover
 * and UseOnClick for clicks. Pointer exit is ignored, and the base hooks do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MainMenuMouse : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        UseOnEnter();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        UseOnClick();
    }

    public virtual void UseOnEnter()
    {

    }

    public virtual void UseOnClick()
    {

    }


}
