using UnityEngine;

/// <summary>
/// A pooled bullet shell: playAnim plays its animation and it goes back to the pool after
/// recycleTime seconds.
/// </summary>
public class DestroyBullet : MonoBehaviour
{
	public float recycleTime = 1f;

	/// <summary>
	/// Invoke finds recycleShell by name, so renaming that method silently stops the recycling.
	/// </summary>
	public void playAnim()
	{
		Animation anim = GetComponent<Animation>();
		if (anim != null)
			anim.Play();
		Invoke("recycleShell", recycleTime);
	}

	void recycleShell()
	{
		this.Recycle();
	}
}
