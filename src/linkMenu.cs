/*
 * Hands itself, carrying its id, to managerMenu.jadroMenu.KliknutieLinku whenever the pointer
 * clicks this object.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class linkMenu : MonoBehaviour, IPointerClickHandler {
    public char id='0';

    public void OnPointerClick(PointerEventData eventData)
    {
        managerMenu.jadroMenu.KliknutieLinku(this);
    }

}
