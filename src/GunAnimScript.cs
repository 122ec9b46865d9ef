/*
 * Runs two-step LeanTween moves along local Z. Each GunNCall moves a part over a set time, and its
 * callback then moves it to a second position; for example, Gun1Parent goes to -0.0377 in 0.35 s,
 * then back to 0 in 0.15 s.
 */
using UnityEngine;

public class GunAnimScript : MonoBehaviour {

	public GameObject Gun1Parent;
	public GameObject Gun2Parent;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Gun1Call()
	{
		LeanTween.moveLocalZ(Gun1Parent,-0.0377f,0.35f).setOnComplete(Gun1Done);
	}
	
	void Gun1Done()
	{
		LeanTween.moveLocalZ(Gun1Parent,0f, 0.15f);
	}
	
	public void Gun2Call()
	{
		LeanTween.moveLocalZ(Gun2Parent,1.85f,0.13f).setOnComplete(Gun2Done);
	}
	
	void Gun2Done()
	{
		LeanTween.moveLocalZ(Gun2Parent,1.9f, 0.15f);
	}
	
	public void Gun4Call()
	{
		LeanTween.moveLocalZ(this.gameObject,-0.07259f,0.35f).setOnComplete(Gun4Done);
	}
	
	void Gun4Done()
	{
		LeanTween.moveLocalZ(this.gameObject,-0.07119f, 0.15f);
	}
}
