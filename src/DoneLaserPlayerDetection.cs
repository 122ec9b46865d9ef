/*
 * Declares a player field and Awake and OnTriggerStay handlers whose bodies are empty.
 */
using UnityEngine;


public class DoneLaserPlayerDetection : MonoBehaviour
{

    GameObject player;

    void Awake()
    {
    }

    void OnTriggerStay(Collider other)
    {
    }


}
