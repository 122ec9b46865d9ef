/*
 * Draws a health bar over the object each GUI pass: a 28-by-8 background, and a 4-high bar 28
 * times health wide.
 */
using UnityEngine;

public class HealthScript : MonoBehaviour {

	private const float width = 28f;
	private const float height = 4f;
	public Vector2 positionOffset;
	public Texture2D bgTexture;
	public Texture2D barTexture;
	private float health;
	// Use this for initialization
	void Start () {

	
	}

	void OnGUI()
	{
		if(Constants.isGameOver)
			return;
		Vector3 gui = Camera.main.WorldToScreenPoint(transform.position);
		// Screen points count y from the bottom and GUI counts from the top, so y is flipped.
		gui.y = Screen.height - gui.y;
		
		GUI.DrawTexture(new Rect(gui.x+positionOffset.x,gui.y+positionOffset.y,width, height*2),bgTexture,ScaleMode.ScaleAndCrop,true,0);
		GUI.DrawTexture(new Rect(gui.x+positionOffset.x,gui.y+positionOffset.y + 2,(width*health), height),barTexture,ScaleMode.ScaleAndCrop,true,0);
		
		
	}

	public void setHealth(float pHealth)
	{
		health = (pHealth <= 0)?0:pHealth;
	}
}
