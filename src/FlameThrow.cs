using UnityEngine;

public class FlameThrow : MonoBehaviour 
{
	public FlameThrower _FlameThrower;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	/// <summary>
	/// Passes the on/off state straight to the linked FlameThrower, so _FlameThrower must be
	/// assigned.
	/// </summary>
	public void TriggerFlame(bool trigger)
	{
		_FlameThrower.Fire(trigger);
	}
}
