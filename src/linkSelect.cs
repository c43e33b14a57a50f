/*
 * Hands itself, carrying its id, to managerSelect.jadroSelect.KliknutieLinku whenever the pointer
 * clicks this object.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class linkSelect : MonoBehaviour, IPointerClickHandler {
    public char id='0';

    public void OnPointerClick(PointerEventData eventData)
    {
        managerSelect.jadroSelect.KliknutieLinku(this);
    }

}
