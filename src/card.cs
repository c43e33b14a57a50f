/*
 * Hands this card, with its cislo, hodnota, farba and typ, to manager.jadro.KliknutieKarty on each
 * pointer click.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class card : MonoBehaviour, IPointerClickHandler {
    public int cislo;
    public char hodnota='0';
    public char farba='0';
    public char typ='n';

    public void OnPointerClick(PointerEventData eventData)
    {
        manager.jadro.KliknutieKarty(this);
    }

}
