/*
 * Tracks the enemy inside this trigger. On a strangle kill, it slides the player along a curved
 * path to that enemy's kill position over two seconds, turning to match its rotation. A coroutine
 * then deals the lethal hit once the move ends and clears the tracked enemy. The trigger callbacks
 * and KillEnemy share EnemyInKillRange, so the target is whichever enemy last reported
 * OnTriggerStay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KillEnemyRange : MonoBehaviour
{

    /// <summary>
    /// Codes accepted by KillEnemy's WayOfKilling; only STRANGLED starts a kill.
    /// </summary>
    public static int STRANGLED = 1;
    public static int STABBED = 2;
    public GameObject player;
    public GameObject EnemyInKillRange;
    private Transform PlayerFinalPosition;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == Constants.TANK3D_TAG_ENEMY)
        {
            // With several enemies inside, the one whose callback runs last in a physics step
            // wins.
            EnemyInKillRange = other.gameObject;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == Constants.TANK3D_TAG_ENEMY)
        {
            EnemyInKillRange = null;
        }
    }

    public void KillEnemy(int WayOfKilling)
    {
        if (WayOfKilling == STABBED)
        { }
        else if (WayOfKilling == STRANGLED)
        {
            if (EnemyInKillRange != null)
            {
                PlayerFinalPosition = EnemyInKillRange.GetComponent<AIController>().KillPosition;
                // Four points: the player's start, two points offset by 0.2 on x and z near each
                // end to bend the curve, and the kill position.
                LTBezierPath LTpath = new LTBezierPath(new Vector3[] {
                                                         player.transform.position,
                                                         player.transform.position + new Vector3(0.2f,0,0.2f) ,
                                                         PlayerFinalPosition.position + new Vector3(-0.2f,0,0.2f) ,
                                                         PlayerFinalPosition.position
                                                        }
                                                      );
                LeanTween.move(player, LTpath.pts, 2).setOrientToPath(true).setEase(LeanTweenType.easeOutQuad);
                LeanTween.rotate(player, PlayerFinalPosition.rotation.eulerAngles, 2);

                // Started in the same call as the tweens, so its 2-second wait matches their
                // 2-second duration.
                StartCoroutine(EnemyDeath());
            }
        }

    }

    IEnumerator EnemyDeath()
    {
        // Damage lands as the 2-second move ends, on the enemy the player moved to: trigger
        // callbacks may set the field to another enemy meanwhile, or clear it.
        GameObject enemy = EnemyInKillRange;
        yield return new WaitForSeconds(2f);

        if (enemy != null)
        {
            enemy.GetComponent<HealthController>().getHitWithDamage(500, 2, true);
        }

        EnemyInKillRange = null;

    }
}
