/*
 * Fires the player's weapon at whatever the left mouse click hits, unless the game is paused. The
 * click ray is cast up to 100 units, and colliders within 0.2 of the hit point are examined. The
 * first enemy found and every office worker found each get a shot from GunFire if it is enabled.
 * Otherwise the player faces the target and FlameThrow starts. StopFlame ends the flame later.
 */
using UnityEngine;

public class PlayerFiring : MonoBehaviour {

    Vector3 worldPos;
    float x, y;
    private float speed = 5f;
    private float damping = 2f;
    private bool firstkilled = true;
    // Use this for initialization
    void Start () 
	{
		       
		
	}
	// Update is called once per frame
	void Update () 
	{
        
        // GetMouseButtonDown is true only in the frame of the press, so it is read every frame.
        if (Input.GetMouseButtonDown(0) && !Constants.IsGamePause)
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
            Debug.DrawRay(ray.origin, ray.direction * 10, Color.yellow);
            if (Physics.Raycast(ray.origin, ray.direction, out hit, 100.0f))
            {
                // The 0.2-radius sphere around the hit point means a click that lands just beside
                // a target still counts. Every collider inside it is checked.
                Collider[] hitColliders = Physics.OverlapSphere(hit.point, 0.2f);
                foreach (Collider c in hitColliders)
                {
                    // firstkilled limits each click to one enemy even when several enemy colliders
                    // are in the sphere. Office workers have no such limit.
                    if (c.CompareTag(Constants.TANK3D_TAG_ENEMY) && firstkilled)
                    {
                        firstkilled = false;
                        GunFire gf = this.gameObject.GetComponent<GunFire>();
                        FlameThrow ft = this.gameObject.GetComponent<FlameThrow>();
                        if (gf && gf.enabled == true)
                        {
                            // The second argument is false for enemies and true for office
                            // workers.
                            gf.OnGunFired(c.gameObject, false);
                        }
                        else if (ft && ft.enabled == true)
                        {
                            Vector3 lookTarget = hit.transform.position;
                            lookTarget.y = 0;

                            transform.LookAt(lookTarget);

                            CancelInvoke("StopFlame");
                            ft.TriggerFlame(true);
                        }
                    }
                    if (c.CompareTag("OfficeWorker"))
                    {
                         GunFire gf = this.gameObject.GetComponent<GunFire>();
                        FlameThrow ft = this.gameObject.GetComponent<FlameThrow>();
                        if (gf && gf.enabled == true)
                        {

                            gf.OnGunFired(c.gameObject, true);
                        }
                        else if (ft && ft.enabled == true)
                        {
                            Vector3 lookTarget = hit.transform.position;
                            lookTarget.y = 0;

                            transform.LookAt(lookTarget);
                            CancelInvoke("StopFlame");
                            ft.TriggerFlame(true);
                        }
                    }
                }
                // This re-arms the one-enemy limit for the next click.
                firstkilled = true;
            }
        }
        else
        {
            // Each frame without a new click queues another stop in 2 s. A click cancels them all,
            // so the flame ends about 2 s after the last click.
            Invoke("StopFlame", 2f);
        }
    }
    void StopFlame()
    {
        
            FlameThrow ft = gameObject.GetComponent<FlameThrow>();
            if (ft && ft.enabled == true)
            {
                ft.TriggerFlame(false);
            }
        
    }
}
