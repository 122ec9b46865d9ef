/*
 * Runs a gas-cylinder countdown. UseCylinder hides the cylinder icon, shows the timer panel,
 * starts StartTimer and spawns a cylinder 0.2 units above the player. StartTimer shows and
 * decrements Timer once per second with a tick sound, then damages every enemy-tagged object,
 * hides the panel and the spawned cylinder, and deactivates this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class gasCylinderScript : MonoBehaviour
{
    public GameObject CylinderSprite;
    public GameObject timePanel;
    public GameObject GasCylinder;

    GameObject cylinder;
    public GameObject Player;

    public AudioClip ClockTick;

    public TextMesh Remtime;

    public int Timer = 10;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void UseCylinder()
    {
        CylinderSprite.SetActive(false);
        timePanel.SetActive(true);
        StartCoroutine(StartTimer());
        // The coroutine reads cylinder only after its loop ends, so assigning it after
        // StartCoroutine still works.
        cylinder = Instantiate(GasCylinder, new Vector3(Player.transform.position.x, Player.transform.position.y + .2f, Player.transform.position.z), Quaternion.identity);
    }

    public IEnumerator StartTimer()
    {
        // Since the loop runs while Timer is 0 or more, the default 10 shows 10 down to 0, eleven
        // ticks over about eleven seconds, leaving Timer at -1.
        while (Timer >= 0)
        {
            Remtime.text = Timer.ToString();
            Timer--;
            playSound(ClockTick);
            yield return new WaitForSeconds(1.0f);
        }

        KillAllEnimies();
        timePanel.SetActive(false);
        cylinder.SetActive(false);
        this.gameObject.SetActive(false);
    }

    void playSound(AudioClip sound)
    {
        this.gameObject.GetComponent<AudioSource>().PlayOneShot(sound);
    }

    void ShowLaserFences()
    {
        var LaserFences = GameObject.FindGameObjectsWithTag("LaserFence");
        foreach (var laser in LaserFences)
        {
            if (Vector3.Distance(Player.transform.position, laser.transform.position) < 10)
              laser.gameObject.GetComponent<MeshRenderer>().enabled = true;
        }
    }

    void KillAllEnimies()
    {
        var Enimies = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY);
        foreach (var Enimy in Enimies)
        {
            Enimy.GetComponent<HealthController>().getHitWithDamage(100, 1,true);
        }
    }
}
