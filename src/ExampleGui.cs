// Example Script
// -Renders a GUI element based on target prefab

using UnityEngine;

public class ExampleGui : MonoBehaviour 
{
	public float height;
	public float width;
	
	public Transform target;
	
	private Vector3 screenPosition;

    public float maxWidth;
    public float maxHeight;

    private float currWidth;
    private float currHeight;

    public Camera camera;
	
	HealthController hc;

    public Texture aTexture;

    public float offset = 1.0f;

	void Start()
	{
        // The pulse runs between the base size and 1.5 times it.
        maxHeight = height * 1.5f;
        maxWidth = width * 1.5f;
        currWidth = width;
        currHeight = height;
        if (target)
            hc = target.GetComponent<HealthController>();
	}
	
	void OnGUI()
	{
        if (!aTexture)
            return;
        
        // The texture is still drawn on this call; the script stops only from the next call on.
        if (hc && hc.health <= 0)
            this.enabled = false;

        if (camera && target)
            screenPosition = camera.WorldToScreenPoint(target.position);

        // Example: width 40 grows by 0.2 per OnGUI call to 60 in 100 calls, then shrinks back;
        // OnGUI may run several times a frame.
        if (currWidth >= maxWidth)
            offset = -0.2f;
        if (currWidth <= width)
            offset = 0.2f;

        currHeight += offset;
        currWidth += offset;

        // Screen y is flipped because WorldToScreenPoint counts from the bottom and GUI rectangles
        // count from the top.
        GUI.DrawTexture(new Rect(screenPosition.x - 10.0f,
                                Screen.height - screenPosition.y,currWidth,currHeight), aTexture, ScaleMode.ScaleToFit, true);
	}
}
