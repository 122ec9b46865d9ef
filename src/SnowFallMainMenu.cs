/*
 * Scrolls the renderer's main texture vertically to animate falling snow. It runs each frame by
 * restarting its own coroutine.
 */
using UnityEngine;
using System.Collections;

public class SnowFallMainMenu : MonoBehaviour {

    public Renderer rend;
    public float scrollSpeed = -0.5f;

    // Use this for initialization
    void Start()
    {

        StartCoroutine(RotateConverBelt());
    }

    // Update is called once per frame
    void Update()
    {

    }

    public IEnumerator RotateConverBelt()
    {
        yield return new WaitForEndOfFrame();
        // The offset comes from total time, not from adding up each frame, so every frame sets an
        // absolute position. For example, at 4 seconds it is -2.
        float offset = Time.time * scrollSpeed;
        rend.material.SetTextureOffset("_MainTex", new Vector2(0, offset));

        StartCoroutine(RotateConverBelt());
    }
}
