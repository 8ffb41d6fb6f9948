/*
 * Once all its children are gone, activates the next sibling, if there is one, and destroys
 * itself, so the siblings run in order.
 */
using UnityEngine;

public class RescueMissionChecker : MonoBehaviour
{


    void Update()
    {
        if (transform.childCount == 0)
        {
            if (transform.parent.childCount > transform.GetSiblingIndex() + 1)
            {
                transform.parent.GetChild(transform.GetSiblingIndex() + 1).gameObject.SetActive(true);
            }
            Destroy(gameObject);
        }
    }

}
