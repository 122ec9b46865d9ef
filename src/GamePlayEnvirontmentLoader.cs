/*
 * Adds the environment scene to the current one. After waiting for the next fixed update, it finds
 * the object named Environment and copies this loader's position, scale and rotation onto it.
 */
using UnityEngine;
using System.Collections;

public class GamePlayEnvirontmentLoader : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Application.LoadLevelAdditive("Dragon_simulator_New_Day");
        StartCoroutine(setEnvirontment());
	}

    IEnumerator setEnvirontment()
    {
        yield return new WaitForFixedUpdate();
        Transform newEnv = GameObject.Find("Environment").transform;
        newEnv.position = gameObject.transform.position;
        newEnv.localScale = gameObject.transform.localScale;
        newEnv.rotation = gameObject.transform.rotation;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
