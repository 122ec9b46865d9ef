/*
 * Calls Recycle on this object recycleTime seconds after every enable.
 */
using UnityEngine;

public class BloodSplatterStickMan : MonoBehaviour
{
	public float recycleTime = 0;
	public void OnEnable()
	{
		Invoke("recycleSplat",recycleTime);
	}

	void recycleSplat()
	{
		this.Recycle();
	}
}
