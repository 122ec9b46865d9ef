/*
 * Sets up the super-move introduction. After a one-second delay it activates the super-move
 * enemies on the tutorial level. When pingTutorial is set it makes every listed enemy follow. On
 * the unfinished tutorial run it hides the super move button and attack collider, waits for the
 * enemies to arrive, then shows the hand hint and button and stores completion.
 */
using UnityEngine;
using System.Collections;

public class supermoveintroduction : MonoBehaviour
{
	public CNJoystick joystick;
	public GameObject supermoveEnemies;
	public Collider AttackButton;
	public GameObject SuperMoveButton, HandAnim;
	public  GameObject[] enemies;
	public bool pingTutorial=false;
	public bool isTutorial=false;
	IEnumerator Start()
	{
	
		yield return new WaitForSeconds(1f);
		Constants.enemySound =false;
		if(Constants.Selected_Level==Constants.superMoveTutorial && PreferenceManager.getSuperMovetutorial()!=1)
		{
			// Both branches activate the enemies; only the unfinished-tutorial branch also hides
			// the button.
			SuperMoveButton.SetActive(false);
						supermoveEnemies.SetActive(true);
		}
		else if (Constants.Selected_Level==Constants.superMoveTutorial){
			supermoveEnemies.SetActive(true);
		}
	}
	void Update()
	{
		if(pingTutorial)
		{
			// Cleared before starting, so one ping starts exactly one coroutine.
			pingTutorial=false;
			StartCoroutine(startSuperMoveTutorial());
		}
	}
	IEnumerator startSuperMoveTutorial()
	{
		int count = 0;
		// With isTutorial false the enemies follow and the button shows at once, with no waiting
		// or saving.
		if(!isTutorial){
			for(int i=0;i<enemies.Length;i++){
				enemies[i].GetComponent<superMoveFollow>().startFollow=true;
			}
			SuperMoveButton.SetActive(true);
		}else if (Constants.Selected_Level==Constants.superMoveTutorial && PreferenceManager.getSuperMovetutorial()!=1) {
			SuperMoveButton.SetActive(false);
			AttackButton.enabled=false;
			for(int i=0;i<enemies.Length;i++){

				enemies[i].GetComponent<superMoveFollow>().startFollow=true;
				
			}

			// Polls every 0.1 s up to 100 times, so the hint appears after about 10 s even if not
			// every enemy arrives.
			while(Constants.superMoveEnemyCount<enemies.Length && count<100){
				count++;
				yield return new WaitForSeconds(0.1f);
			}
			GameObject.Find("Tutorial").GetComponent<tutorialScripts>().blackScreen.SetActive(true);
			HandAnim.SetActive(true);
			SuperMoveButton.SetActive(true);
			PreferenceManager.setSuperMoveTutorial();
		}
	}
}
