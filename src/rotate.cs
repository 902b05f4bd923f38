/*
 * Turns the object by -3 degrees about its local x axis every frame.
 */
using UnityEngine;

public class rotate : MonoBehaviour
{
    void Update()
    {
        transform.Rotate(-3, 0, 0);
    }
}
