using UnityEngine;

public class EnableConveyerBelt : MonoBehaviour {
    public BoxCollider collider;
    public GiftMachine giftMachine;
	// Use this for initialization
	void Start () 
	{
        // Only level 7 turns these on. Other levels keep their Inspector state.
        if (Constants.Selected_Level == 7)
        {
            collider.enabled = true;
            giftMachine.enabled = true;
        }
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
