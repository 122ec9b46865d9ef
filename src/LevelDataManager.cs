using UnityEngine;

public class LevelDataManager : MonoBehaviour 
{
    // singleton
    private static LevelDataManager _instance = null;

	// Use this for initialization
	void Start () 
	{
        
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
