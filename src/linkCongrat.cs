/*
 * Hands itself, carrying its id, to managerCongrat.jadroCongrat.KliknutieLinku whenever the
 * pointer clicks this object.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class linkCongrat : MonoBehaviour, IPointerClickHandler {
    public char id='0';

    public void OnPointerClick(PointerEventData eventData)
    {
        managerCongrat.jadroCongrat.KliknutieLinku(this);
    }

}
