using UnityEngine;

public class Tank3DEncounter : MonoBehaviour 
{
    public int Id;
    public static System.Action<int> OnTankEncounter;

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// Only objects tagged PlayerTank raise the event, once: the engine still sends trigger messages
    /// to the disabled component. The static event may have no listeners, hence the null check.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (enabled && other.CompareTag("PlayerTank"))
        {
            if (OnTankEncounter != null)
                OnTankEncounter(Id);
            this.enabled = false;
        }
    }

    private void OnTriggerExit(Collider other)
    {
    }

    private void OnTriggerStay(Collider other)
    {

    }
}
