using UnityEngine;

public class ShowHintDailog : MonoBehaviour {

	public AnimateTweenUsingPositionArray EquipPanel;
	
	// Use this for initialization
	void Start () {
		// Pulses forever between the starting scale and 1.1, taking 0.5 s each way.
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale",new Vector3(1.1f,1.1f,1.1f),"time",0.5f,"islocal",true,"isloop",true,"looptype",iTween.LoopType.pingPong));	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void ShowDialog() {
		EquipPanel.MoveToPostion(0, false, 0);	
		
		// Invoke counts scaled time, so the pause never fires while timeScale is 0.
		Invoke("PauseGame", 1);
	}
	
	void PauseGame() {
			Methods.pauseGame();			
	}
}
