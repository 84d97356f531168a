/*
 * Passes a click on this list entry to its ListBehaviourHandler as its own GameObject; Init must
 * run before Click.
 */
using UnityEngine;

public class ListBehaviourHandler_Element : MonoBehaviour
{
    ListBehaviourHandler listIBelongTo;

    public void Init(ListBehaviourHandler lbh)
    {
        listIBelongTo = lbh;
    }

    public void Click()
    {
        listIBelongTo.Submit(this.gameObject);
    }
}
