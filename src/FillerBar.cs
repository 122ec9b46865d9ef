using UnityEngine;

public class FillerBar : MonoBehaviour {

	 public float min;

     public float max;
     
     public float value;

	 public float defaultScale;

     public TextMesh valueText;
     // Use this for initialization
     void Start () {

     }
     
     //when setting the value to a value which is explicitly sent
     public void updateBar (float pValue) {

         value = pValue;
		float valueRange = max - min;
		if(valueRange == 0)
			return;
		float scale = (value - min)/valueRange;
		if(scale>1)
			scale = 1;
		if(scale<=0)
			scale = 0;

		iTween.ScaleTo(gameObject, new Vector3(scale,transform.localScale.y,transform.localScale.z), 0.5f);
		
     }

     //when using the text field which displays the value
     public void updateBar () {
		
		if(valueText.text.Contains("+"))
			value = float.Parse(valueText.text.Substring(0, valueText.text.IndexOf("+")));
		else
			value = float.Parse(valueText.text);
		
		float valueRange = max - min;
		
		if(valueRange == 0)
			return;
		float scale = (value - min)/valueRange;
		if(scale>1)
			scale = 1;
		if(scale<=0)
			scale = defaultScale;
		
		transform.localScale = new Vector3(scale,transform.localScale.y,transform.localScale.z);
     }
     //when using the text field which displays the value
     public void updateBar (bool inverse) {
		
		if(valueText.text.Contains("+"))
			value = float.Parse(valueText.text.Substring(0, valueText.text.IndexOf("+")));
		else
			value = float.Parse(valueText.text);
		
		float valueRange = max - min;
		
		if(valueRange == 0)
			return;
		float scale = (value - min)/valueRange;
		if(scale>1)
			scale = 1;
		if(scale<=0)
			scale = 0;
		
		transform.localScale = new Vector3(1-scale+defaultScale,transform.localScale.y,transform.localScale.z);
     }
}
