using UnityEngine;

public class VaultSound : MonoBehaviour {

	GameObject Effect;
	// Use this for initialization
	void Start () {
		// Loaded once from a Resources folder; if the asset is missing, Effect is null and
		// Instantiate throws.
		Effect = (GameObject)Resources.Load("particleEffects/HammerEffect", typeof(GameObject));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void play_valut_sound ()
	{
		// The effect appears at this object, not at a hit point.
		GameObject.FindGameObjectWithTag("VaultSound").GetComponent<AudioSource>().Play();
		GameObject hit = (GameObject)Instantiate(Effect);
		hit.transform.position = transform.position;
	}
}
