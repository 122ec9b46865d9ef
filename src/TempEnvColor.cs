/*
 * Steps a skybox tint and an ocean top colour through six named presets and shows the preset's
 * name on a label. Start applies the current preset and each click moves on to the next one. The
 * index is static, so every instance shares one sequence.
 */
using UnityEngine;

public class TempEnvColor : MonoBehaviour {

	public Material matOcean;
	public Material matSkybox;
	public UILabel dispName;

	private static int curr = 1;
	private float div = 255f;
	private int totalShades = 6;

	void Start () {
		setEnv ();
	}
	
	void OnClick () {
		// Starting from 1, clicks give 2, 3, 4, 5, then 0, which falls to the night default, then
		// 1 again.
		curr = (curr + 1) % totalShades;
		setEnv ();
	}
	
	void setEnv() {
		// Channels are 0-255 values divided by div to reach Unity's 0-1 range, e.g. 128/255 ≈ 0.5.
		switch (curr) {
		case 1:
			//sunny
			matSkybox.SetColor("_Tint",new Color(128/div,128/div,128/div,1f));
			matOcean.SetColor("_TopColor", new Color(64/div,128/div ,192/div,1f));
			dispName.text = "sunny";
			break;
		case 2:
			//devils eve
			matSkybox.SetColor("_Tint",new Color(180/div,119/div,119/div,1f));
			matOcean.SetColor("_TopColor", new Color(158/div,100/div,100/div,1f));
			dispName.text = "devils evening";
			break;
		case 3:
			//light water
			matSkybox.SetColor("_Tint",new Color(197/div,151/div,106/div,1f));
			matOcean.SetColor("_TopColor", new Color(188/div,161/div,124/div,1f));
			dispName.text = "pale water";
			break;
		case 4:
			//ocean
			matSkybox.SetColor("_Tint", new Color(31/div,114/div,184/div,1f));
			matOcean.SetColor("_TopColor", new Color(36/div,58/div,176/div,1f));
			dispName.text = "open ocean";
			break;
		case 5:
			//dusk
			matSkybox.SetColor("_Tint", new Color(193/div,124/div,60/div,1f));
			matOcean.SetColor("_TopColor", new Color(193/div,124/div,60/div,1f));
			dispName.text = "dusk";
			break;
		default:
			//night
			matSkybox.SetColor("_Tint", new Color(0f,0f,0f,0f));
			matOcean.SetColor("_TopColor", new Color(0f,0f,0f,0f));
			dispName.text = "night";
			break;
		}
	}
}
