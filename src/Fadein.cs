/*
 * On every enable, tweens a colour from colors[0] to colors[1] over time seconds and applies it to
 * every sprite in bg.
 */
using UnityEngine;

public class Fadein : MonoBehaviour {

    public Color[] colors;
    public tk2dSprite[] bg;
    public float time=5f;

	void OnEnable () {
        LeanTween.value(this.gameObject, (Color val) =>
        {
            for (int i = 0; i < bg.Length; i++)
            {
                bg[i].color = val;
            }
        }, colors[0], colors[1], time);
	}
	
	
}
