/*
 * Points an arrow along the NavMesh path from agent to its next goal and tints the arrow by
 * progress. On levels up to 30 it first guides the player to the current hint in HintsPos. Once no
 * hint is active or shouting, it switches to the escape checkpoint, which it reveals only when the
 * level needs no key or the key is equipped. Each frame it computes a path, faces the path's first
 * corner on the horizontal plane, and passes the current and starting distances to ChangeColor.
 */
using UnityEngine;

public class NewGuidingArrow : MonoBehaviour 
{
    public GameObject targetObj;
    public Transform CurrentHint;
    public NavMeshAgent agent;
    public bool HintsCompleted;
    public HintsSerialActivation HintsPos;
    public MeshRenderer arrowSprite;
    bool startGuiding;

    public float startingDistance;
    public float remainingDistance;
    public Color ArrowColor;

    void Start()
    {
        // The 0.1 s delay runs DisableArrow after Start; it either hides the checkpoint until the
        // hints are done or hides this arrow on levels above 30.
        Invoke("DisableArrow", 0.1f);
    }

    void DisableArrow()
    {
        if(Constants.Selected_Level <= 30)
        {
            startGuiding = true;
            targetObj = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_ESCAPE_CHECKPOINT);
            if (targetObj)
            {
                targetObj.SetActive(false);
            }
        }
        else
        {
           if(gameObject)
           {
               gameObject.SetActive(false);
           }
        }
    }

    void Update()
    {
        if(startGuiding)
        {
            if(HintsCompleted)
            {
                if (!Constants.GuardKeyLevel || (Constants.GuardKeyLevel && Constants.KeyEquipped))
               {
                   if (targetObj)
                   {
                       targetObj.SetActive(true);
                   }
               }

               NavMeshPath navPath = agent.path;
               if (agent.enabled == true)
               { 
                   agent.CalculatePath(targetObj.transform.position, navPath);
                   // corners[0] is the agent's own position, so corners[1] is the first point the
                   // arrow should face; a path with one corner or none leaves the heading
                   // unchanged.
                   if (navPath.corners.Length > 1)
                   {
                       transform.LookAt(navPath.corners[1]);
                   }
                   transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);

                   // Constants.ColorChangedVariable works as a one-shot request: the next frame
                   // that sees it records the starting distance for the color scale and clears it.
                   if (Constants.ColorChangedVariable)
                   {                       
                       startingDistance = Vector3.Distance(agent.transform.position, targetObj.transform.position);
                       Constants.ColorChangedVariable = false;
                   }

                   remainingDistance = Vector3.Distance(agent.transform.position, targetObj.transform.position);                
                   ChangeColor(remainingDistance, startingDistance);
               }
            }
            else if(HintsPos.Hints[HintsPos.currentHintnumber].GetComponent<HintDesc>().IsAcTive ||  HintsPos.Hints[HintsPos.currentHintnumber].GetComponent<HintDesc>().ShoutIconHint)
            {
                CurrentHint = HintsPos.Hints[HintsPos.currentHintnumber].gameObject.transform;
                NavMeshPath navPath = new NavMeshPath();
                
                if(agent.enabled == true)
                { 
                    agent.CalculatePath(CurrentHint.transform.position, navPath);
                    if (navPath != null && navPath.corners.Length > 1)
                    {
                        transform.LookAt(navPath.corners[1]);
                    }
                    
                    transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);

                    if(Constants.ColorChangedVariable)
                    {
                        startingDistance = Vector3.Distance(agent.transform.position, CurrentHint.position);
                        Constants.ColorChangedVariable = false;
                    }
                    remainingDistance = Vector3.Distance(agent.transform.position, CurrentHint.position);
                    ChangeColor(remainingDistance, startingDistance);
                }
            }
            else
            {
                // This runs when the current hint is neither active nor shouting; from the next
                // frame the arrow targets the checkpoint instead.
                HintsCompleted = true;
            }
        }
    }

    public void ChangeColor(float RemDistance, float TotalDistance)
    {
        // percent is the current distance divided by the starting distance. At 0.5, red becomes
        // 1.275. At 1.5, green becomes (2 - 1.5) * 2.55 = 1.275, and at 2 or more green is 0. A
        // percent of exactly 1 leaves the color unchanged.
        float percent = remainingDistance / TotalDistance;
        if (percent < 1)
        {
            ArrowColor.r = (float)(percent * 2.55);
            arrowSprite.material.color = ArrowColor;
        }
        if (percent > 1)
        {
            if (percent > 2)
            {
                percent = 2;
            }
            ArrowColor.g = (float)((2 - percent) * 2.55);
            arrowSprite.material.color = ArrowColor;
        }
    }
}
