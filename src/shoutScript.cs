/*
 * Lets the player spend cash to bribe an enemy. A shout sprite pulses to invite the press. If cash
 * suffices, pressing hides this object, sends the tagged enemy walking to Position and takes the
 * cost. Otherwise a notice shows for two seconds.
 */
using UnityEngine;

public class shoutScript : MonoBehaviour
{
	public Transform Position;
	public GameObject BribedSoldier;
	public GameObject ShoutSprite;
	public GameObject BribeText;
	public int BribeMoney=50;

	void Start(){
		// Ping-pong looping scales the sprite to 1.1 and back, each way taking half a second,
		// forever.
		iTween.ScaleTo(ShoutSprite,iTween.Hash("scale", new Vector3(1.1f,1.1f,1.1f),"time", .5f ,"islocal", true,"isloop",true,"looptype", iTween.LoopType.pingPong));
	}

	void Update (){}

	public void OnShoutPressed()
	{
		// The check is >=, so cash exactly equal to the price (50 by default) is accepted and
		// leaves 0.
		if(PreferenceManager.getPlayerCash()>=BribeMoney)
		{
			gameObject.SetActive(false);
			BribedSoldier=GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_ENEMY);
			if(BribedSoldier!=null)
			{
				BribedSoldier.GetComponent<EnemyPetrol>().enabled=false;
				BribedSoldier.GetComponent<MoveToIdlePosition>().enabled=true;
				BribedSoldier.GetComponent<NavMeshAgent>().destination=Position.position;
				BribedSoldier.GetComponent<AIController>().enabled=false;
				BribedSoldier.GetComponent<Animator>().SetFloat("Translate",0.01f);
			}
			// The deduction sits outside the null check, so cash is taken even when no tagged
			// enemy was found.
			PreferenceManager.setPlayerCash(PreferenceManager.getPlayerCash()-BribeMoney);
		}
		else
		{
			BribeText.SetActive(true);
			Invoke("DisableText",2.0f);
		}
	}

	public void DisableText()
	{
		BribeText.SetActive(false);
	}
}
