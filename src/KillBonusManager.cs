/*
 * Hooks giveBonus onto the onDeath event of enemy HealthControllers, then on each death counts the
 * kill, spawns drops and plays a timed death sequence before destroying the object. Start waits
 * 1.2 seconds and finds every object with the enemy tag. Outside survival mode each one found is
 * counted into enemyCount and hooked; in survival mode, if any are found, enemyCount is set to
 * 10000 and enemies are hooked one at a time through SurvialOnDeath. TutorialEnemies and
 * WazirTransformation hook further objects the same way. Each death lowers enemyCount, and the HUD
 * is told the level is complete when it reaches zero, except on escape levels.
 */
using UnityEngine;
using System;
using System.Collections;

public class KillBonusManager : MonoBehaviour {

	/// <summary>
	/// Only the Bonus on this object's first child is rewritten, and only for cash drops; a copy is
	/// spawned instead of a random gift on the fight tutorial level while Constants.gotGift is
	/// false.
	/// </summary>
	public GameObject tutorialGift;

	/// <summary>
	/// The Bonus type and value are written to these referenced objects themselves, not to the
	/// spawned copies, so each Instantiate copies whatever values were written last.
	/// </summary>
	public GameObject gift1;
	public GameObject gift2;
	public GameObject gift3;
	
	public GameObject key;
	public GameObject card;
	public GameObject Knight;
	public GameObject Cyclone;
	public GameObject HolyEffect;
	public GameObject Gun;
	public GameObject Uniform;
	
	
	private GameObject[] KillObjects;	
	public HudScript hud;
	
	public GameObject healthBonus;
	public GameObject cashBonus;
	public GameObject TimeBonus;
	
	public TextMesh killedbar;
	
	/// <summary>
	/// Kills still needed before the level completes; it is 10000 in survival mode, so zero is only
	/// reached after that many kills.
	/// </summary>
	private int enemyCount;
	private int enemiesKilled;
	
	/// <summary>
	/// These two enemies are hooked without raising enemyCount, so their deaths lower the counter
	/// without ever having added to it.
	/// </summary>
	public void TutorialEnemies(GameObject Enemy1,GameObject Enemy2){
		
		Enemy1.GetComponent<HealthController>().onDeath += new Action<GameObject>(giveBonus);
		Enemy2.GetComponent<HealthController>().onDeath += new Action<GameObject>(giveBonus);
	}
	// Use this for initialization
	IEnumerator Start () {
		// Only objects that carry the enemy tag once this wait ends are found here; anything
		// spawned later is only hooked if SurvialOnDeath, TutorialEnemies or WazirTransformation
		// is called for it.
		yield return new WaitForSeconds(1.2f);
		KillObjects = GameObject.FindGameObjectsWithTag (Constants.TANK3D_TAG_ENEMY);		
		 						
		foreach (GameObject KillObject in KillObjects){			
			// The mode is checked once per enemy found; with no enemies found, enemyCount stays 0
			// in both modes.
			if(Constants.SelectedGameMode == Constants.GAME_MODE.SURVIVAL){
				enemyCount = 10000;
			}
			else{
				enemyCount ++;
				KillObject.GetComponent<HealthController>().onDeath += new Action<GameObject>(giveBonus);
			}
		}
		
	}
	
	/// <summary>
	/// Hooks one survival enemy and leaves enemyCount unchanged, because survival mode already set
	/// it to 10000.
	/// </summary>
	public void SurvialOnDeath(GameObject go){
		go.GetComponent<HealthController>().onDeath += new Action<GameObject>(giveBonus);
	}
	
	// Update is called once per frame
	void Update () {
	                    
	}
	
	/// <summary>
	/// Runs once per death event: spawns immediate pickups if the HealthController allows it,
	/// starts AnimateDeath, updates the kill counters, logs an analytics design event, and may end
	/// the level.
	/// </summary>
	private void giveBonus(GameObject GO){
		Constants.enemieskilledinSession++;
		HealthController h = GO.GetComponent<HealthController>();	
		if(h.canGiveBonus){
			Vector3 bonusPosition = new Vector3(GO.transform.position.x,GO.transform.position.y,GO.transform.position.z);		
				switch (GO.GetComponent<HealthController>().characterType) {					
				case HealthController.ObjectType.ENEMY:
					switch (h.dropType) {
					// Each pickup gets its value from h.dropValue; for example, a CASH enemy with
					// dropValue 50 spawns a cashBonus copy whose Bonus value is 50.
					case Bonus.BonusType.CASH:
						GameObject cashDrop = Instantiate(cashBonus, bonusPosition, GO.transform.rotation);
						cashDrop.GetComponent<Bonus>().value = h.dropValue;
						break;
					case Bonus.BonusType.HEALTH:
						GameObject healthDrop = Instantiate(healthBonus, bonusPosition, GO.transform.rotation);
						healthDrop.GetComponent<Bonus>().value = h.dropValue;
						break;
					case Bonus.BonusType.TIME:
						GameObject timeDrop = Instantiate(TimeBonus, bonusPosition, GO.transform.rotation);
						timeDrop.GetComponent<Bonus>().value = h.dropValue;
						break;
				}
				break;
			case HealthController.ObjectType.FURNITURE:
				// Furniture first passes a 50% roll, then rolls 60% for each pickup on its own, so
				// each pickup has a 0.5 × 0.6 = 0.3 chance and both appear 0.18 of the time.
				if (UnityEngine.Random.Range (0f, 1f) > 0.5f) {
					if (UnityEngine.Random.Range (0f, 1f) < 0.6f) {
						Instantiate (healthBonus, bonusPosition, GO.transform.rotation);
					}
					if (UnityEngine.Random.Range (0f, 1f) < 0.6f) {
						Instantiate (TimeBonus, bonusPosition, GO.transform.rotation);
					}
				}
				break;
			default:
				break;
			}
		}
		// AnimateDeath starts even when canGiveBonus is false, and it expects AIController,
		// CapsuleCollider, NavMeshAgent, Animator and bloodSpillScript on the dying object.
		StartCoroutine(AnimateDeath(GO));
		enemiesKilled ++;
		if(Constants.SelectedGameMode == Constants.GAME_MODE.SURVIVAL){
			Constants.lastSurvKilled ++;
		}

		SingeltonBase <GAManager>.Instance.LogDesignEvent(Constants.Return_Game_Mode() + "Mission"+Constants.Selected_Level+":Enemy"+enemiesKilled + "Killed");
		
		// With three enemies hooked in Start, enemyCount goes 3, 2, 1, 0, and the third kill calls
		// lvlComplete(false); the equality test only fires at the moment the count lands exactly
		// on zero.
		enemyCount --;
		killedbar.text = enemiesKilled.ToString();
		
		if(enemyCount == 0 && !hud.spawnManager.def.isEscapeLevel){			
			hud.lvlComplete(false);
		}		
	}
	
	/// <summary>
	/// Disables the enemy's AI, collider and navigation, switches the Animator to its death
	/// parameters, waits one second, spills blood, waits another second, sets up and spawns the
	/// carried items, and destroys the object after five more seconds, about seven seconds in all.
	/// </summary>
	private IEnumerator AnimateDeath(GameObject GO){
		GO.GetComponent<AIController>().hudOverride = true;
		GO.GetComponent<AIController>().isDead = true;
		GO.GetComponent<AIController>().stopRandomAttack();
		GO.GetComponent<AIController>().enabled = false;
		if(GO.GetComponent<AIController>().lineofsight != null){
			GO.GetComponent<AIController>().lineofsight.SetActive(false);
		}
		GO.GetComponent<CapsuleCollider>().enabled = false;
		GO.GetComponent<NavMeshAgent>().enabled = false;
		GO.GetComponent<Animator>().SetBool("IsAngry", false);
		GO.GetComponent<Animator>().SetBool("Attacking", false);
		GO.GetComponent<Animator>().SetInteger("State", 2);
		GO.GetComponent<Animator>().SetInteger("DeathType", GO.GetComponent<HealthController>().DeathType);
		GO.GetComponent<Animator>().applyRootMotion = true;
		yield return new WaitForSeconds(1.0f);
		GO.GetComponent<bloodSpillScript>().spillBloodHandler();
		yield return new WaitForSeconds(1.0f);
		HealthController h = GO.GetComponent<HealthController>();
		Vector3 bonusPosition = new Vector3(GO.transform.position.x,GO.transform.position.y,GO.transform.position.z);
				// This runs whatever canGiveBonus is; for enemies it only rewrites the gift
				// prefabs, while for furniture it rolls the same odds as giveBonus a second time,
				// so furniture can drop pickups twice.
				switch (GO.GetComponent<HealthController>().characterType) {					
				case HealthController.ObjectType.ENEMY:
					switch (h.dropType) {
					case Bonus.BonusType.CASH:
						gift1.GetComponent<Bonus>().bonusType = Bonus.BonusType.CASH;
						gift1.GetComponent<Bonus>().value = h.dropValue;
						gift2.GetComponent<Bonus>().bonusType = Bonus.BonusType.CASH;
						gift2.GetComponent<Bonus>().value = h.dropValue;
						gift3.GetComponent<Bonus>().bonusType = Bonus.BonusType.CASH;
						gift3.GetComponent<Bonus>().value = h.dropValue;
						
						//Tutorial
						tutorialGift.transform.GetChild(0).gameObject.GetComponent<Bonus>().bonusType = Bonus.BonusType.CASH;
						tutorialGift.transform.GetChild(0).gameObject.GetComponent<Bonus>().value = h.dropValue;
						
						break;
					case Bonus.BonusType.HEALTH:
						gift1.GetComponent<Bonus>().bonusType = Bonus.BonusType.HEALTH;
						gift1.GetComponent<Bonus>().value = h.dropValue;
						gift2.GetComponent<Bonus>().bonusType = Bonus.BonusType.HEALTH;
						gift2.GetComponent<Bonus>().value = h.dropValue;
						gift3.GetComponent<Bonus>().bonusType = Bonus.BonusType.HEALTH;
						gift3.GetComponent<Bonus>().value = h.dropValue;
						break;
					case Bonus.BonusType.TIME:
						gift1.GetComponent<Bonus>().bonusType = Bonus.BonusType.TIME;
						gift1.GetComponent<Bonus>().value = h.dropValue;
						gift2.GetComponent<Bonus>().bonusType = Bonus.BonusType.TIME;
						gift2.GetComponent<Bonus>().value = h.dropValue;
						gift3.GetComponent<Bonus>().bonusType = Bonus.BonusType.TIME;
						gift3.GetComponent<Bonus>().value = h.dropValue;
						break;
				}
				break;
			case HealthController.ObjectType.FURNITURE:
				if (UnityEngine.Random.Range (0f, 1f) > 0.5f) {
					if (UnityEngine.Random.Range (0f, 1f) < 0.6f) {
						Instantiate (healthBonus, bonusPosition, GO.transform.rotation);
					}
					if (UnityEngine.Random.Range (0f, 1f) < 0.6f) {
						Instantiate (TimeBonus, bonusPosition, GO.transform.rotation);
					}
				}
				break;
			default:
				break;
			}
		
		//Giving Random Gift					
		if(GO.GetComponent<AIController>().have_gifts && gift1 != null && gift2 != null && gift3 != null){
			// The integer overload of Range excludes its upper bound, so randomGift is 0, 1 or 2
			// with equal chance.
			int randomGift = UnityEngine.Random.Range(0,3);			
			// The tutorial gift and its effect are placed 1.32 lower on z than the regular gifts,
			// and both are raised 0.5 on y.
			if(Constants.Selected_Level == Constants.fightTutorialLevel && !Constants.gotGift){
				Instantiate(HolyEffect,new Vector3(GO.transform.position.x, GO.transform.position.y+.5f, GO.transform.position.z-1.32f),Quaternion.identity);												
				// Instantiate with no position argument uses the prefab's own transform, so the
				// prefab is moved first; this leaves the prefab itself at the last drop point.
				tutorialGift.transform.position = new Vector3(GO.transform.position.x, GO.transform.position.y+.5f, GO.transform.position.z-1.32f);	
				Instantiate(tutorialGift);
			}else if(randomGift == 0){
				Instantiate(HolyEffect,new Vector3(GO.transform.position.x, GO.transform.position.y+.5f, GO.transform.position.z),Quaternion.identity);												
				gift1.transform.position =  new Vector3(GO.transform.position.x, GO.transform.position.y+.5f, GO.transform.position.z);	
				Instantiate(gift1);
			}else if(randomGift == 1){
				Instantiate(HolyEffect,new Vector3(GO.transform.position.x, GO.transform.position.y+.5f, GO.transform.position.z),Quaternion.identity);							
				gift2.transform.position =  new Vector3(GO.transform.position.x, GO.transform.position.y+.5f, GO.transform.position.z);							
				Instantiate(gift2);
			}else if(randomGift == 2){
				Instantiate(HolyEffect,new Vector3(GO.transform.position.x, GO.transform.position.y+.5f, GO.transform.position.z),Quaternion.identity);							
				gift3.transform.position =  new Vector3(GO.transform.position.x, GO.transform.position.y+.5f, GO.transform.position.z);							
				Instantiate(gift3);
			}
		}
				
		//Giving KEY
		if(GO.GetComponent<AIController>().have_key && key != null){				
			key.transform.position =  new Vector3(GO.transform.position.x, GO.transform.position.y+.5f, GO.transform.position.z);							
			Instantiate(key);
		}
		
		//Giving CARD
		if(GO.GetComponent<AIController>().have_card && card != null){	
			card.transform.position =  new Vector3(GO.transform.position.x, GO.transform.position.y+.5f, GO.transform.position.z);							
			Instantiate(card);
		}
		
		//Giving WEAPON
		if(GO.GetComponent<AIController>().have_Gun && Gun != null){	
			Gun.transform.position =  new Vector3(GO.transform.position.x, GO.transform.position.y+.5f, GO.transform.position.z);							
			Instantiate(Gun);
		}
		
		//Giving UNIFORM
		if(GO.GetComponent<AIController>().Droping_Uniform && Uniform != null){	
			Uniform.transform.position =  new Vector3(GO.transform.position.x, GO.transform.position.y+.5f, GO.transform.position.z);							
			Instantiate(Uniform);
		}
						
		// The body stays in the scene for five seconds after its drops appear, and then Destroy
		// removes it.
		yield return new WaitForSeconds(5.0f);
		Destroy(GO);	
	}
	
	/// <summary>
	/// Freezes the object, spawns a cyclone, and after four seconds shows the holy effect,
	/// deactivates the object and spawns a Knight in the same pose. The knight is hooked to
	/// giveBonus but not added to enemyCount.
	/// </summary>
	public IEnumerator WazirTransformation(GameObject GO){ 
		GO.GetComponent<Collider>().enabled = false;
		GO.GetComponent<AIController>().enabled = false;
		GO.GetComponent<Animator>().SetFloat("Translate",0);		
		GameObject CycloneObj = Instantiate(Cyclone);
		CycloneObj.transform.position = GO.transform.position;
		CycloneObj.transform.rotation = GO.transform.rotation;
		
		yield return new WaitForSeconds(4.0f);						
		GameObject HolyEffectObj = Instantiate(HolyEffect);
		HolyEffectObj.transform.position = GO.transform.position;
		HolyEffectObj.transform.rotation = GO.transform.rotation;
		GO.SetActive(false);
		
		GameObject knight = Instantiate(Knight);
		knight.transform.position = GO.transform.position;
		knight.transform.rotation = GO.transform.rotation;
		knight.GetComponent<HealthController>().onDeath += new Action<GameObject>(giveBonus);		
	}
}
