/*
 * Spins the object about its local z axis at speed degrees per second.
 */
using UnityEngine;

public class UIRotate : MonoBehaviour
{
    public float speed = 10f;
    
    void Update()
    {
        transform.Rotate(0, 0, speed * Time.deltaTime);
    }
}
