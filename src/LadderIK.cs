using UnityEngine;

public class LadderIK : MonoBehaviour
{
    NavMeshAgent _NavAgent;
    Animator _Animator;

    /// <summary>
    /// Target for the AI. Tagged Player for First Iteration.
    /// </summary>
    public Transform Target;
    public Transform MovePoint;

    private AIPoint[] MovePoints;

    /// <summary>
    /// If the distance between another locomotive and this one exceed this value, LadderIK takes a retarget off of this locomotive.
    /// </summary>
    [SerializeField]
    public float RetargetThreshold;

    /// <summary>
    /// Animator Parameter-Names
    /// </summary>
    public static class AnimatorParams
    {
        public const string VERTICAL = "Vertical";
        public const string HORIZONTAL = "Horizontal";
        public const string ATTACK = "Attack";
        public const string HIT = "Hit";
    }

    /// <summary>
    /// Holds whether or not we need a retarget.
    /// </summary>
    bool ReTarget = false;
    /// <summary>
    /// Holds whether or not the AI should chase the player or wander the path.
    /// </summary>
    bool FollowingPlayer = false;
    /// <summary>
    /// Navigates the Array pf AIPoints that make up the predefined path of the BMP.
    /// </summary>
    int Index;

    float AttackTimer = 2.0f;

    float angularSpeed = 0.4f;

    // Use this for initialization
    void Awake()
    {
        _NavAgent = GetComponent<NavMeshAgent>();
        _Animator = GetComponent<Animator>();
    }

    void Start()
    {
        // Rotation comes only from root motion in OnAnimatorMove, so the agent must not turn the
        // transform itself.
        _NavAgent.updateRotation = false;
        // MovePoint needs at least one AIPoint child, or indexing the first point throws.
        MovePoints = MovePoint.GetComponentsInChildren<AIPoint>();
        _NavAgent.SetDestination(MovePoints[0].transform.position);
    }

    void TargetFollow()
    {
        _NavAgent.SetDestination(Target.position);
    }

    void Update()
    {
        Navigate();

        if (!FollowingPlayer)
        {
            ReTargetting();
        }
        else
        {
            ReTargettingPlayer();
        }
    }

    /// <summary>
    /// Wandering the predefined path.
    /// </summary>
    void ReTargetting()
    {
        if (_NavAgent.remainingDistance <= _NavAgent.stoppingDistance)
        {
            //Destination reached so retarget.
            ReTarget = true;
            Index++;
            // Wraps the path into a loop, e.g. with 4 points, index 3 goes back to 0.
            Index %= MovePoints.Length;
        }

        if (ReTarget)
        {
            _NavAgent.SetDestination(MovePoints[Index].transform.position);
            //Retargetting finished.
            ReTarget = false;
        }



    }

    /// <summary>
    /// Attacking the enemy or following him.
    /// </summary>
    void ReTargettingPlayer()
    {

        if (_NavAgent.remainingDistance <= _NavAgent.stoppingDistance)
        {
            //Destination reached so retarget.
            ReTarget = true;
            // AttackTimer only counts down while within stopping distance, so an attack fires
            // after about 2 seconds spent close to the target, then every 2 seconds after that.
            if (AttackTimer <= 0)
            {
                _Animator.SetTrigger("Attack");
                AttackTimer = 2.0f;
            }
            // After arriving, the destination is only refreshed once the target is more than 5
            // units away.
            RetargetThreshold = 5;
            AttackTimer -= Time.deltaTime;
        }

        if (ReTarget && Vector3.Distance(_NavAgent.transform.position, Target.position) > RetargetThreshold)
        {
            RetargetThreshold = 0;
            _NavAgent.SetDestination(Target.position);
            ReTarget = false;

        }
    }

    void Navigate()
    {

        float Speed;
        float Angle;

        // Strafing or running forwards:
        Speed = Vector3.Project(_NavAgent.desiredVelocity, transform.forward).magnitude;

        // Turning (we rotate on the spot) or running forwards
        Angle = FindAngle(transform.forward, _NavAgent.desiredVelocity, transform.up);
        // angularSpeed is doubled while chasing, so turns are fed to the animator twice as
        // strongly.
        Angle = Angle * angularSpeed;

        Debug.Log(Angle);

        _Animator.SetFloat(AnimatorParams.HORIZONTAL, Angle);
        _Animator.SetFloat(AnimatorParams.VERTICAL, Speed);
    }

    // We update the character on movement:
    void OnAnimatorMove()
    {
        if (_Animator.enabled && _NavAgent && Time.deltaTime > 0) // We do not want any hick ups
        {
            // Converts root motion into agent velocity, e.g. 0.05 units moved in 0.02 s gives 2.5
            // units/s. The deltaTime check avoids dividing by zero while paused.
            _NavAgent.velocity = _Animator.deltaPosition / Time.deltaTime;
            transform.rotation = _Animator.rootRotation;
        }
    }

    /// <summary>
    /// Signed angle in radians, positive when toVector lies to the right of fromVector around
    /// upVector. For example, 90° right gives +1.571, which becomes 0.628 after scaling by 0.4.
    /// </summary>
    private float FindAngle(Vector3 fromVector, Vector3 toVector, Vector3 upVector)
    {
        // A stopped agent has no desired direction, so it reports no turn.
        if (toVector == Vector3.zero)
        {
            return 0;
        }
        float angle = Vector3.Angle(fromVector, toVector);
        Vector3 normal = Vector3.Cross(fromVector, toVector);
        angle *= Mathf.Sign(Vector3.Dot(normal, upVector));
        angle *= Mathf.Deg2Rad;

        return angle;
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("PlayerTank"))
        { //In the case of First Contact -> Chase after the Enemy.
            FollowingPlayer = true;
            _NavAgent.SetDestination(Target.position);
            // Doubling here and halving on exit must stay paired. A second enter without an exit
            // compounds both speeds.
            _NavAgent.speed *= 2;
            angularSpeed *= 2;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("PlayerTank"))
        {
            FollowingPlayer = false;
            _NavAgent.speed /= 2;
            angularSpeed /= 2;
            // Resumes the patrol at the point it was heading to before the chase.
            _NavAgent.SetDestination(MovePoints[Index].transform.position);
        }
    }

}
