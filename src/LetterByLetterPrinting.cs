/*
 * Reveals the TextMesh's starting text one character every 0.03 seconds. After a two-second pause,
 * it activates the boat scene object, plays the other object's sound and hides the prison scene
 * object.
 */
using System.Collections;
using UnityEngine;

public class LetterByLetterPrinting : MonoBehaviour
{
	public GameObject boatScene;

	public GameObject prisoneScene;

	public GameObject SoundToActive;

	private string str;

	private AudioSource presssound;

	private AudioSource resumesound;

	private TextMesh textmesh;

	private void Start()
	{
		textmesh = gameObject.GetComponent<TextMesh>();
		presssound = gameObject.GetComponent<AudioSource>();
		resumesound = SoundToActive.GetComponent<AudioSource>();
		// The full text is read here and passed in because AnimateText overwrites textmesh.text as
		// it goes.
		StartCoroutine(AnimateText(textmesh.text));
	}

	private IEnumerator AnimateText(string strComplete)
	{
		int i = 0;
		str = string.Empty;
		while (i < strComplete.Length)
		{
			str += strComplete[i++];
			textmesh.text = str;
			yield return new WaitForSeconds(0.03f);
		}
		yield return new WaitForSeconds(2f);
		boatScene.SetActive(true);
		resumesound.Play();
		prisoneScene.SetActive(false);
	}

	private void Update()
	{
	}
}
