/*
 * Start and Update have empty bodies, so the component does no work.
 */
using UnityEngine;

public class ListLayoutNavigation : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
