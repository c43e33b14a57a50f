/*
 * Hands itself to manager.jadro.KliknutieLinku whenever the pointer clicks this object.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class link : MonoBehaviour, IPointerClickHandler {
    public char id='0';

    public void OnPointerClick(PointerEventData eventData)
    {
        manager.jadro.KliknutieLinku(this);
    }

}
