using UnityEngine;

public class PoliceManRun : MonoBehaviour {
    public GameObject[] PoliceMen;
	// Use this for initialization
	void Start () {
        // Guards stay idle for 30 s after Start.
        Invoke("EnablePoliceMen", 30f);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void EnablePoliceMen()
    {
        for(int i = 0; i < PoliceMen.Length; i++)
        {
            // Every entry must carry both a NavMeshAgent and an AIController.
            PoliceMen[i].GetComponent<NavMeshAgent>().enabled = true;
            PoliceMen[i].GetComponent<AIController>().enabled = true;
        }
    }
}
