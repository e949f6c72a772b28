/*
 * Pointer handler for the Unity EventSystem on each menu text object. It only records hover and
 * click state in public flags, which MenuHandler polls and clears.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MenuItemEvent : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public bool Hover;
    public bool Clicked;
    public bool ClickLeft;
    public bool ClickRight;

    void Start()
    {
    }

    void Update()
    {
    }

    public void ClearClick()
    {
        this.Clicked = false;
        this.ClickLeft = false;
        this.ClickRight = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A press left of screen x = 350 counts as a left click, and anywhere else as a right
        // click.
        ClickLeft = eventData.pressPosition.x < 350;
        ClickRight = !ClickLeft;
        this.Clicked = true;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        this.Hover = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        this.Hover = false;
    }
}
