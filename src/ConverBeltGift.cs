/*
 * Animates a conveyor belt once StartGiftMachine is called. One coroutine scrolls the belt
 * material's main texture. Another moves each gift in defaultGifts toward giftTarget, and any gift
 * that gets within 0.2 of giftTargetDown jumps back to rePosition. Both coroutines wait for the
 * end of a frame, do one step and then start themselves again, so each step repeats every frame.
 */
using UnityEngine;
using System.Collections;

public class ConverBeltGift : MonoBehaviour {
    public GameObject giftTargetDown;
    public GameObject giftTarget;
    public GameObject[] defaultGifts;
    public GameObject rePosition;
    public Renderer rend;
    private float distance;
    private float distanceDown;
    private GameObject rePositionObj;
    public float scrollSpeed = -0.5f;

	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	}

    public void ConverBelt()
    {
        
    }

    public void StartGiftMachine()
    {
        StartCoroutine(RotateConverBelt());
        StartCoroutine(MoveDefaultGifts());
    }
    
    public IEnumerator MoveDefaultGifts()
    {
        
        yield return new WaitForEndOfFrame();
        for (int i = 0; i < defaultGifts.Length; i++)
        {
            distance = Vector3.Distance(defaultGifts[i].transform.position, giftTarget.transform.position);
            distanceDown = Vector3.Distance(defaultGifts[i].transform.position, giftTargetDown.transform.position);
            if (distanceDown < 0.2f)
            {
                defaultGifts[i].transform.position = rePosition.transform.position;
                distance = Vector3.Distance(defaultGifts[i].transform.position, giftTarget.transform.position);
            }
            // The fraction (0.3 / distance) * deltaTime makes each step about 0.3 * deltaTime
            // units long whatever the distance. For example, with distance 3 and deltaTime 0.02, t
            // is 0.002 and the gift moves 0.006 units.
            defaultGifts[i].transform.position = Vector3.Lerp(defaultGifts[i].transform.position, giftTarget.transform.position, (0.3f / distance) * Time.deltaTime);
       }
       StartCoroutine(MoveDefaultGifts());
    }

    public void GiftReposition()
    {
        rePositionObj.transform.position = rePositionObj.transform.position;
    }

    public IEnumerator RotateConverBelt()
    {
        
        yield return new WaitForEndOfFrame();
        float offset = Time.time * scrollSpeed;
        rend.material.SetTextureOffset ("_MainTex", new Vector2(0, offset));
        StartCoroutine(RotateConverBelt());
    }
}
