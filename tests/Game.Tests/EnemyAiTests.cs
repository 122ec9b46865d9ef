// Enemy AI: AIController (chase, attack, alert), the patrols, the enemy guns, the bribe
// and the smaller NavMesh walkers. Also holds Actors, the scene objects the weapon, door and puzzle
// tests share.
using UnityEngine;
using Xunit;

// Objects as the gameplay scene holds them.
static class Actors
{
    // The escape player: tag, collider, CharacterController, Animator and the controller.
    public static GameObject Player(Vector3 pos)
    {
        var go = new GameObject("Player");
        go.tag = Constants.TANK3D_TAG_PLAYER;
        go.transform.position = pos;
        go.AddComponent<CharacterController>();
        go.AddComponent<Animator>();
        go.AddComponent<AudioSource>();
        go.AddComponent<Controller3DExample>();
        return go;
    }

    // A guard: collider, agent, patrol (no points), AI with its Animator, health with the death parts.
    public static GameObject Enemy(Vector3 pos, float health = 100f)
    {
        // A disabled tutorialScripts object named Tutorial is created only if none exists, so
        // several enemies share one.
        if (GameObject.Find("Tutorial") == null)
            new GameObject("Tutorial").AddComponent<tutorialScripts>().enabled = false;
        var go = new GameObject("Enemy");
        // The enemy is kept inactive until every component and child is attached, so their Awake
        // calls run together on activation.
        go.SetActive(false);
        go.tag = Constants.TANK3D_TAG_ENEMY;
        go.transform.position = pos;
        go.AddComponent<BoxCollider>().center = new Vector3(0, 1, 0);
        go.AddComponent<AudioSource>();
        var anim = go.AddComponent<Animator>();
        go.AddComponent<NavMeshAgent>();
        go.AddComponent<EnemyController>();
        go.AddComponent<EnemyPetrol>().points = new Transform[0];
        var ai = go.AddComponent<AIController>();
        ai.Anim = anim;
        ai.PrimaryTarget_Tag = Constants.TANK3D_TAG_PLAYER;
        go.AddComponent<HealthController>().health = health;
        // The sword is a child Weapon handed to the attack-animation receiver.
        var weapon = new GameObject("Sword").AddComponent<Weapon>();
        weapon.transform.SetParent(go.transform);
        go.AddComponent<AttackAnimationEventReciever>().weapon = weapon;
        new GameObject("Sky001").transform.SetParent(go.transform);
        new GameObject("tutorialCollider").transform.SetParent(go.transform);
        go.SetActive(true);
        return go;
    }

    public static AudioSource Sound(string tag)
    {
        // The object's name and tag both use the given string, and the clip is loaded from
        // Resources under Sounds/. The gunman test finds the fire sound by this tag.
        var go = new GameObject(tag);
        go.tag = tag;
        var source = go.AddComponent<AudioSource>();
        source.clip = (AudioClip)Resources.Load("Sounds/" + tag, typeof(AudioClip));
        return source;
    }
}

public class EnemyAiTests : GameTest
{
    // A guard as the spawn manager leaves it: enabled, chasing on sight, shambling at 3.
    static AIController Guard(Vector3 pos)
    {
        var ai = Actors.Enemy(pos).GetComponent<AIController>();
        ai.isEnabled = true; ai.isNeedToChase = true; ai.shambleSpeed = 3f;
        return ai;
    }

    [Fact]
    public void GuardChasesThePlayerWhoComesNearAndAttacksInRange()
    {
        // At 10 units away the guard neither moves nor alerts for a second. At 3.5 units it alerts
        // within 0.5 s and moves toward the player.
        var player = Actors.Player(new Vector3(0, 0, 10));
        var ai = Guard(Vector3.zero);
        var anim = ai.Anim;
        StandIn.Run(1f);
        Assert.Equal(Vector3.zero, ai.transform.position);
        Assert.False(ai.isAlert);

        player.transform.position = new Vector3(0, 0, 3.5f);
        StandIn.Run(0.5f);
        Assert.True(ai.isAlert);
        Assert.True(ai.transform.position.z > 0.5f);

        // Once in reach it attacks and marks itself inside the dodge area. After 3 s more both
        // attack flags are set on the animator.
        StandIn.Run(1f);
        Assert.True(ai.isAttacking);
        Assert.True(ai.GetComponent<EnemyController>().isInsideDodgeArea);
        StandIn.Run(3f);
        Assert.True(anim.GetBool("TriggerAttack1") && anim.GetBool("Attacking"));

        // Moving the player 20 units along x ends the attack and the dodge area, and the guard
        // follows past x = 3.
        player.transform.position = new Vector3(20, 0, 3.5f);
        StandIn.Run(2f);
        Assert.False(ai.isAttacking);
        Assert.False(ai.GetComponent<EnemyController>().isInsideDodgeArea);
        Assert.True(ai.transform.position.x > 3f);
    }

    [Fact]
    public void SmartGuardInReachDodgesOnlyOnceThePlayerSwings()
    {
        // A fixed seed makes the guard's random choices the same on every run.
        Random.InitState(1);
        var player = Actors.Player(new Vector3(0, 0, 1.5f));
        var ai = Guard(Vector3.zero);
        ai.SmartEnemy = true;
        StandIn.Run(2f);
        // With the player 1.5 units away and idle, the smart guard does not dodge. Only an
        // OnAttackStart message from the player brings on the dodge.
        Assert.False(ai.Anim.GetBool("Dodge"));

        player.SendMessage("OnAttackStart");
        StandIn.Run(2f);
        Assert.True(ai.Anim.GetBool("Dodge"));
    }

    static Transform Point(float x, float z)
    {
        var t = new GameObject("Waypoint").transform;
        t.position = new Vector3(x, 0, z);
        return t;
    }

    [Fact]
    public void PatrolWalksItsPointsInTurnAndContactWithThePlayerRaisesTheAlert()
    {
        var guard = Actors.Enemy(Vector3.zero);
        var patrol = guard.GetComponent<EnemyPetrol>();
        // The points are 3 units apart with a 1 s turning stay. The guard is still at the origin
        // after 1.9 s and reaches the first point by 3.5 s, standing with Translate at 0.
        patrol.points = new[] { Point(0, 3), Point(3, 3) };
        patrol.turningStay = 1f;
        var escort = Actors.Enemy(new Vector3(-5, 0, 0)).GetComponent<EnemyPetrol>();
        escort.points = new[] { Point(-5, 3) };
        StandIn.Run(1.9f);
        Assert.Equal(Vector3.zero, guard.transform.position);

        StandIn.Run(1.6f);
        Assert.Equal(new Vector3(0, 0, 3), guard.transform.position);
        Assert.Equal(0f, guard.GetComponent<Animator>().GetFloat("Translate"));
        // From then on it alternates between the two points every 2 s. An escort with a single
        // point just reaches it and stays there.
        StandIn.Run(2f);
        Assert.Equal(new Vector3(3, 0, 3), guard.transform.position);
        StandIn.Run(2f);
        Assert.Equal(new Vector3(0, 0, 3), guard.transform.position);
        Assert.Equal(new Vector3(-5, 0, 3), escort.transform.position);

        var ai = guard.GetComponent<AIController>();
        ai.lineofsight = new GameObject("Sight");
        var sight = ai.lineofsight.AddComponent<tk2dSprite>();
        var ring = guard.AddComponent<SphereCollider>();
        // The guard stands at (0, 0, 3) and the player at (0, 0, 5), 2 units inside the radius-3
        // trigger ring. On contact the guard alerts, switches the ring off and tints its sight
        // sprite red at 0.4 alpha.
        ring.isTrigger = true; ring.radius = 3f;
        Actors.Player(new Vector3(0, 0, 5));
        StandIn.Run(0.1f);
        Assert.True(patrol.CollideToPlayer && ai.isAlert);
        Assert.False(ring.enabled);
        Assert.Equal(new Color(1, 0, 0, 0.4f), sight.color);
    }

    [Fact]
    public void CivilianPatrolNeverPicksThePointItIsAt()
    {
        var civilian = new GameObject("Civilian");
        civilian.AddComponent<Animator>();
        // The civilian's NavMeshAgent is disabled.
        civilian.AddComponent<NavMeshAgent>().enabled = false;
        var patrol = civilian.AddComponent<CivilianPetrol>();
        patrol.points = new[] { Point(0, 4), Point(4, 4) };
        patrol.turningStay = 2f;
        StandIn.Run(0.5f);
        // After the first 0.5 s, each 3 s leg ends on the other point: leg 0 at (0, 0, 4), leg 1
        // at (4, 0, 4), and so on. The patrol never picks the point it stands on.
        for (int leg = 0; leg < 4; leg++)
        {
            StandIn.Run(3f);
            Assert.Equal(patrol.points[leg % 2].position, civilian.transform.position);
        }
    }

    [Fact]
    public void GunmanFiresOnItsAttackAndTheShotHitsThePlayer()
    {
        Constants.Selected_Level = 6;
        // Level 6's details build the gameplay scene, including its player, within 0.1 s.
        GameplayScene.Def("LevelDetails_StickMan/Lvl6", true);
        var scene = new GameplayScene();
        StandIn.Run(0.1f);
        var player = scene.player;
        Actors.Sound("EnemyFireSound");

        // The gunman stands 6 units behind the player, inside the attack threshold of 10. It is
        // switched off while the gun parts are added and on again afterwards.
        var go = Actors.Enemy(player.transform.position - new Vector3(0, 0, 6));
        go.SetActive(false);
        var ai = go.GetComponent<AIController>();
        ai.type = AIController.animationType.stick;
        ai.isEnabled = true; ai.isNeedToChase = true; ai.runThreshold = 8f; ai.AttackThreshold = 10f; ai.bullet_damage = 15f;
        var gun = new GameObject("Gun");
        gun.transform.SetParent(go.transform, false);
        gun.transform.localPosition = new Vector3(0, 0.5f, 0.6f);
        gun.AddComponent<ParticleSystem>();
        var line = gun.AddComponent<LineRenderer>();
        gun.AddComponent<Light>();
        gun.AddComponent<EnemyShooting>().GunPos = gun;
        go.AddComponent<EnemyGunFire>().GunPos = gun;
        go.SetActive(true);
        StandIn.Run(4f);
        Assert.True(ai.isAttacking && ai.Anim.GetBool("TriggerAttack2"));

        // A single fire event deals bullet_damage 15, leaving the player at 85. It also shows the
        // shot line reaching the player's z and plays the fire sound found by tag.
        ai.animFireEvent();
        Assert.Equal(85f, player.GetComponent<HealthController>().health);
        Assert.True(line.enabled);
        Assert.Equal(player.transform.position.z, line.GetPosition(1).z, 0);
        Assert.True(GameObject.FindGameObjectWithTag("EnemyFireSound").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void BribeSendsTheGuardToItsIdleSpotForFiftyCashOrShowsTheShortfall()
    {
        var guard = Actors.Enemy(Vector3.zero);
        var idle = guard.AddComponent<MoveToIdlePosition>();
        idle.enabled = false;
        var button = Make<shoutScript>("Shout");
        button.ShoutSprite = new GameObject("ShoutSprite");
        button.BribeText = new GameObject("BribeText");
        button.BribeText.SetActive(false);
        button.Position = Point(4, 0);
        StandIn.Run(0.5f);

        // With 40 cash the bribe is refused. The shortfall text shows and the button stays, and
        // the text hides again after about 2 s.
        PreferenceManager.setPlayerCash(40);
        button.OnShoutPressed();
        Assert.True(button.BribeText.activeSelf && button.gameObject.activeSelf);
        StandIn.Run(2.1f);
        Assert.False(button.BribeText.activeSelf);

        // With 60 cash the bribe costs 50, leaving 10. The button hides, patrol and AI are
        // switched off, and the idle mover starts with Translate at 0.01.
        PreferenceManager.setPlayerCash(60);
        button.OnShoutPressed();
        Assert.False(button.gameObject.activeSelf);
        Assert.Equal(10, PreferenceManager.getPlayerCash());
        Assert.False(guard.GetComponent<EnemyPetrol>().enabled || guard.GetComponent<AIController>().enabled);
        Assert.True(idle.enabled);
        Assert.Equal(0.01f, guard.GetComponent<Animator>().GetFloat("Translate"));
        // Within 1.5 s the guard reaches the button's Position (4, 0, 0). Translate drops to 0 and
        // the idle mover switches itself off.
        StandIn.Run(1.5f);
        Assert.Equal(new Vector3(4, 0, 0), guard.transform.position);
        Assert.Equal(0f, guard.GetComponent<Animator>().GetFloat("Translate"));
        Assert.False(idle.enabled);
    }

    [Fact]
    public void ZombieWalksToTheTankAttacksWithinTwoAndRecoversFromAHit()
    {
        var tank = new GameObject("Tank");
        tank.tag = "PlayerTank";
        tank.transform.position = new Vector3(0, 0, 6);
        var go = new GameObject("Zombie");
        go.SetActive(false);
        var zombie = go.AddComponent<Zombie>();
        zombie.navAgent = go.AddComponent<NavMeshAgent>();
        zombie.animHandler = go.AddComponent<ZombieAnimationHandler>();
        var clips = go.AddComponent<Animation>();
        go.SetActive(true);
        StandIn.Frame();
        Assert.Equal(ZombieAnimationHandler.AnimState.Walk, zombie.animHandler.currAnim);
        Assert.True(clips.IsPlaying("walk"));

        // The tank is 6 units away. After 1.2 s the zombie is within attack range and plays one of
        // its two attack clips.
        StandIn.Run(1.2f);
        Assert.Equal(ZombieAnimationHandler.AnimState.Attack, zombie.animHandler.currAnim);
        Assert.True(clips.IsPlaying("attack1") || clips.IsPlaying("attack2"));

        // A hit plays hit1, and about 0.6 s later the zombie is back in Attack. Moving the tank 20
        // units away returns it to Walk on the next frame.
        zombie.OnHit();
        Assert.True(clips.IsPlaying("hit1"));
        StandIn.Run(0.6f);
        Assert.Equal(ZombieAnimationHandler.AnimState.Attack, zombie.animHandler.currAnim);

        tank.transform.position = new Vector3(0, 0, 20);
        StandIn.Frame();
        Assert.Equal(ZombieAnimationHandler.AnimState.Walk, zombie.animHandler.currAnim);
    }

    [Fact]
    public void LadderGuardLoopsItsPointsAndChasesTheTankAtDoubleSpeed()
    {
        var route = new GameObject("Route");
        // The route is three AIPoints at x = 0, 2, 4 (z = 4). The destination steps through them
        // and then wraps back to the first.
        for (int i = 0; i < 3; i++) Point(i * 2, 4).SetParent(route.transform);
        foreach (Transform p in route.transform) p.gameObject.AddComponent<AIPoint>();
        var go = new GameObject("BMP");
        go.SetActive(false);
        var agent = go.AddComponent<NavMeshAgent>();
        agent.speed = 4f;
        go.AddComponent<Animator>();
        var trigger = go.AddComponent<SphereCollider>();
        trigger.isTrigger = true; trigger.radius = 3f;
        var guard = go.AddComponent<LadderIK>();
        guard.MovePoint = route.transform;
        go.SetActive(true);
        StandIn.Frame();
        Assert.Equal(new Vector3(0, 0, 4), agent.destination);
        StandIn.Run(1.2f);
        Assert.Equal(new Vector3(2, 0, 4), agent.destination);
        StandIn.Run(0.5f);
        Assert.Equal(new Vector3(4, 0, 4), agent.destination);
        StandIn.Run(0.5f);
        Assert.Equal(new Vector3(0, 0, 4), agent.destination);

        var tank = new GameObject("Tank");
        tank.tag = "PlayerTank";
        tank.transform.position = go.transform.position + new Vector3(0, 0, -2);
        tank.AddComponent<BoxCollider>();
        // The kinematic Rigidbody lets the tank raise trigger events with the guard's radius-3
        // sphere while it stands 2 units away.
        tank.AddComponent<Rigidbody>().isKinematic = true;
        guard.Target = tank.transform;
        StandIn.Run(0.1f, 0.02f);
        // Chasing doubles the agent speed from 4 to 8. When the tank moves far off, the speed
        // returns to 4 and the route restarts at its first point.
        Assert.Equal(8f, agent.speed);
        StandIn.Run(3f);
        Assert.True(go.GetComponent<Animator>().GetBool("Attack"));
        tank.transform.position = new Vector3(40, 0, 40);
        StandIn.Run(0.1f, 0.02f);
        Assert.Equal(4f, agent.speed);
        Assert.Equal(new Vector3(0, 0, 4), agent.destination);
    }

    [Fact]
    public void ScriptedGuardsTutorialStopsCinematicAttacksInmatesIdlePoliceWakeAtThirty()
    {
        var guard = Actors.Enemy(Vector3.zero);
        Make<EnemyTutorial>();
        var cinematic = Make<EnemyCinematicBehaviour>();
        cinematic.anim = cinematic.gameObject.AddComponent<Animator>();
        var inmate = Make<Inmates>();
        inmate.anim = inmate.gameObject.AddComponent<Animator>();
        var police = Actors.Enemy(new Vector3(5, 0, 0));
        police.GetComponent<AIController>().enabled = police.GetComponent<NavMeshAgent>().enabled = false;
        Make<PoliceManRun>().PoliceMen = new[] { police };
        // After 1.1 s the tutorial has stopped the guard's patrol and walk, and the inmate idles
        // in state 1 or 2.
        StandIn.Run(1.1f);
        Assert.False(guard.GetComponent<EnemyPetrol>().enabled);
        Assert.Equal(0f, guard.GetComponent<Animator>().GetFloat("Translate"));
        Assert.InRange(inmate.anim.GetInteger("State"), 1, 2);

        int attacks = 0;
        // TriggerAttack2 is cleared before each 0.1 s step, and the steps that set it again are
        // counted. Over 10 s the cinematic guard should attack 5 to 20 times.
        for (int i = 0; i < 100; i++)
        {
            cinematic.anim.SetBool("TriggerAttack2", false);
            StandIn.Run(0.1f, 0.1f);
            if (cinematic.anim.GetBool("TriggerAttack2")) attacks++;
        }
        Assert.InRange(attacks, 5, 20);
        // By then 1.1 + 10 + 18.5 = 29.6 s have passed and the police are still off. One more
        // second, crossing 30 s, switches on their AI and agents.
        StandIn.Run(18.5f, 0.1f);
        Assert.False(police.GetComponent<AIController>().enabled);
        StandIn.Run(1f, 0.1f);
        Assert.True(police.GetComponent<AIController>().enabled && police.GetComponent<NavMeshAgent>().enabled);
    }
}
