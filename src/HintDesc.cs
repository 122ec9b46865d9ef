using UnityEngine;

public class HintDesc : MonoBehaviour {
	public string desc;
	public bool ShoutIconHint;
	public bool EnemyKillTutorial1;


	public bool JumpHint;
	public bool IsAcTive;
	/// <summary>
	/// Session enemy kills needed before this hint shows.
	/// </summary>
	public int enemiesNeedtokilled;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
