// Companions: they follow the player and reach the safe area (level complete) or die (game over).
using UnityEngine;
using Xunit;

public class CompanionTests : GameTest
{
    /// <summary>
    /// The component under test is added to a fresh companion, so it finds its sibling components
    /// already in place.
    /// </summary>
    static T Companion<T>(Vector3 at) where T : Component { return Companion(at).AddComponent<T>(); }

    static Civilian Wife(Vector3 at)
    {
        var wife = Companion<Civilian>(at);
        // The agent and animator fields are wired from the companion's own components.
        wife.self = wife.GetComponent<NavMeshAgent>(); wife.anim = wife.GetComponent<Animator>();
        return wife;
    }

    static civillanCinematics Girl(Vector3 at)
    {
        var girl = Companion<civillanCinematics>(at);
        girl.self = girl.GetComponent<NavMeshAgent>(); girl.anim = girl.GetComponent<Animator>();
        return girl;
    }

    // A companion as the level holds it: agent, body, solid collider, Animator, AudioSource.
    static GameObject Companion(Vector3 at)
    {
        var go = new GameObject("Wife");
        go.transform.position = at;
        // The agent is added disabled; the kid test later expects the script to enable it.
        go.AddComponent<NavMeshAgent>().enabled = false;
        go.AddComponent<Rigidbody>();
        go.AddComponent<CapsuleCollider>();
        go.AddComponent<Animator>();
        go.AddComponent<AudioSource>();
        return go;
    }

    [Fact]
    public void WifeFollowsPlayerAndReachingTheEscapePointCompletesTheLevel()
    {
        // Escape mode at level 4, with the stored escape level also 4, so completing the level is
        // expected to raise the stored level to 5.
        Constants.SelectedGameMode = Constants.GAME_MODE.ESCAPE;
        Constants.Selected_Level = 4;
        PreferenceManager.setEscapeLevel(4);
        var player = Level.Player(Vector3.zero);
        var hud = Level.Hud(player.gameObject);
        var wife = Wife(new Vector3(10, 0, 0));
        wife.isEscapeLevel = true;
        wife.safeArea = new GameObject("SafeArea");
        wife.safeArea.transform.position = new Vector3(0, 0, 40);
        // The checkpoint box at z 20 lies between the player's later spot and the safe area at z
        // 40.
        Level.Box(new Vector3(0, 0, 20), 4, Constants.TANK3D_TAG_ESCAPE_CHECKPOINT);

        // After 1 s the wife walks in State 1 and has closed from x 10 to between 5 and 8 toward
        // the player at the origin; by 3 s she has reached him.
        StandIn.Run(1f, 0.05f);
        Assert.Equal(1, wife.anim.GetInteger("State"));
        Assert.InRange(wife.transform.position.x, 5, 8);
        StandIn.Run(2f, 0.05f);
        Assert.Equal(0, wife.anim.GetInteger("State"));    // with the player: idle

        // The player is moved beyond the checkpoint to z 26, so following him takes the wife
        // through it.
        player.transform.position = new Vector3(0, 0, 26);
        StandIn.Run(10f, 0.05f);                            // through the checkpoint at ~5 s, result 3.5 s on
        Assert.True(hud.getLevelOver());
        Assert.False(Constants.isGameOver);
        Assert.Equal(5, PreferenceManager.getEscapeLevel());
        Assert.True(hud.levelFailComplete.activeSelf);
        // Once the level is complete her destination has become the safe area.
        Assert.Equal(wife.safeArea.transform.position, wife.self.destination);
    }

    [Fact]
    public void WifeTouchingTheDeathZoneAFifthTimeFallsAndTheGameIsOver()
    {
        var player = Level.Player(Vector3.zero);
        var hud = Level.Hud(player.gameObject);
        var wife = Wife(new Vector3(10, 0, 0));
        wife.cam = new GameObject("DeathCam");
        wife.cam.SetActive(false);
        // The zone is parked at z 30, away from her, so each touch comes from moving it onto her
        // at x 10.
        var zone = Level.Box(new Vector3(10, 0, 30), 2, Constants.TANK3D_TAG_TEMP);
        StandIn.Run(0.5f, 0.05f);

        for (int touch = 0; touch < 4; touch++)            // four touches are survived
        {
            zone.transform.position = new Vector3(10, 0, 0);
            StandIn.Frame(0.05f);
            zone.transform.position = new Vector3(10, 0, 30);
            StandIn.Frame(0.05f);
        }
        // Each touch is one frame on her and one frame away, so every touch is new; after four of
        // them she is not yet in the fallen state 2.
        Assert.NotEqual(2, wife.anim.GetInteger("State"));
        zone.transform.position = new Vector3(10, 0, 0);
        StandIn.Frame(0.05f);
        // The fifth touch takes two frames to show: State 2, time scale 0.2 and the death camera
        // on.
        StandIn.Frame(0.05f);
        Assert.Equal(2, wife.anim.GetInteger("State"));
        Assert.Equal(0.2f, Time.timeScale);
        Assert.True(wife.cam.activeSelf);
        StandIn.Run(8f, 0.05f);                             // 1.5 s of slowed time
        Assert.True(hud.getLevelOver());
        Assert.True(Constants.isGameOver);
        Assert.True(hud.levelFailComplete.activeSelf);
        Assert.False(Constants.family_die);
    }

    [Fact]
    public void CinematicCompanionWaitsEighteenSecondsThenFollowsToTheCheckpoint()
    {
        // Riot mode at level 2, with the stored riot level also 2, so completing the level is
        // expected to raise it to 3.
        Constants.SelectedGameMode = Constants.GAME_MODE.RIOT;
        Constants.Selected_Level = 2;
        PreferenceManager.setRiotLevel(2);
        // The player already stands beyond the checkpoint at z 26, so the girl heads through it
        // once she starts to follow.
        var player = Level.Player(new Vector3(0, 0, 26));
        var hud = Level.Hud(player.gameObject);
        var girl = Girl(Vector3.zero);
        girl.target = player.gameObject;
        girl.safeArea = new GameObject("SafeArea");
        Level.Box(new Vector3(0, 0, 20), 4, Constants.TANK3D_TAG_ESCAPE_CHECKPOINT);

        // At 17.9 s the girl has not moved and is idle; within the next second she walks, so the
        // wait is about 18 s.
        StandIn.Run(17.9f, 0.1f);
        Assert.Equal(Vector3.zero, girl.transform.position);
        Assert.Equal(0, girl.anim.GetInteger("State"));
        StandIn.Run(1f, 0.1f);
        Assert.Equal(1, girl.anim.GetInteger("State"));
        // Five more seconds take her through the checkpoint: the level is over, the riot level is
        // stored and her target has been switched to the safe area.
        StandIn.Run(5f, 0.1f);
        Assert.True(hud.getLevelOver());
        Assert.Equal(3, PreferenceManager.getRiotLevel());
        Assert.Same(girl.safeArea, girl.target);
    }

    [Fact]
    public void CinematicCompanionLosesOneHealthPerHitAndDiesOnTheHitAfterZero()
    {
        var player = Level.Player(new Vector3(0, 0, 50));
        var hud = Level.Hud(player.gameObject);
        var girl = Girl(Vector3.zero);
        girl.health = 2;
        girl.healthBar = new GameObject("Bar");
        // The enemy weapon box is parked at z 10, away from the girl at the origin, until a hit
        // moves it onto her.
        var sword = Level.Box(new Vector3(0, 0, 10), 1, Constants.TANK3D_TAG_ENEMY_WEAPON);
        StandIn.Frame(0.1f);

        // A hit is one 0.1 s frame touching her and one frame with the weapon drawn back, so each
        // call counts as a separate hit.
        System.Action hit = () => { sword.transform.position = Vector3.zero; StandIn.Frame(0.1f); sword.transform.position = new Vector3(0, 0, 10); StandIn.Frame(0.1f); };
        hit(); hit();
        // Starting from 2, two hits bring her health to 0 and shrink the bar to zero scale, yet
        // the level goes on.
        Assert.Equal(0, girl.health);
        Assert.True(girl.anim.GetBool("GotHit"));
        Assert.False(hud.getLevelOver());                  // the hit that brings it to zero is survived
        Assert.Equal(Vector3.zero, girl.healthBar.transform.localScale);

        // Two more hits and 0.3 s later she is down in State 2, and the game is over.
        hit(); hit();
        StandIn.Run(0.3f, 0.1f);
        Assert.Equal(2, girl.anim.GetInteger("State"));
        Assert.True(hud.getLevelOver());
        Assert.True(Constants.isGameOver);
    }

    [Fact]
    public void KidFollowsAtWalkingSpeedAndIdlesClose()
    {
        var player = Level.Player(new Vector3(0, 0, 10));
        var kid = Companion<follow_player>(Vector3.zero);
        // The kid follows from the start; the waiting one has a trigger sphere and is expected to
        // follow only after the player touches it.
        kid.agent = kid.GetComponent<NavMeshAgent>(); kid.is_follow_player = true;
        var waiting = Companion<follow_player>(new Vector3(5, 0, 0));
        waiting.agent = waiting.GetComponent<NavMeshAgent>();
        waiting.CollideAndFollow = true;
        waiting.gameObject.AddComponent<SphereCollider>().isTrigger = true;

        StandIn.Run(1f, 0.1f);
        Assert.True(kid.agent.enabled);
        // Following sets agent speed 2 and the walking flag, so 1 s covers about 2 of the 10 units
        // to the player, which the check allows between 1.5 and 2.1.
        Assert.Equal(2, kid.agent.speed);
        Assert.True(kid.GetComponent<Animator>().GetBool("is_walking"));
        Assert.InRange(kid.transform.position.z, 1.5f, 2.1f);
        StandIn.Run(5f, 0.1f);
        // Once close to the player the kid is set to speed 0, stops walking and is left with under
        // 0.8 remaining.
        Assert.Equal(0, kid.agent.speed);
        Assert.False(kid.GetComponent<Animator>().GetBool("is_walking"));
        Assert.InRange(kid.agent.remainingDistance, 0, 0.8f);
        Assert.Equal(new Vector3(5, 0, 0), waiting.transform.position);   // waits to be touched

        // The player stands on the waiting kid for 0.2 s and then moves to z 10, and the kid is
        // expected to have followed past z 1 within a second.
        player.transform.position = new Vector3(5, 0, 0);
        StandIn.Run(0.2f, 0.1f);
        player.transform.position = new Vector3(5, 0, 10);
        StandIn.Run(1f, 0.1f);
        Assert.True(waiting.transform.position.z > 1);
    }

    [Fact]
    public void KidInSmokeCoughsTwoSecondsLater()
    {
        Level.Player(new Vector3(0, 0, 50));
        var kid = Companion<follow_player>(Vector3.zero);
        kid.agent = kid.GetComponent<NavMeshAgent>();
        // The box tagged Smoke is parked at z 10 and then moved onto the kid.
        var smoke = Level.Box(new Vector3(0, 0, 10), 2, "Smoke");
        StandIn.Frame(0.1f);
        smoke.transform.position = Vector3.zero;
        // Coughing starts about 2 s after the smoke arrives: off at 1.9 s and on by 2.1 s.
        StandIn.Run(1.9f, 0.1f);
        Assert.False(kid.GetComponent<Animator>().GetBool("isCoughing"));
        StandIn.Run(0.2f, 0.1f);
        Assert.True(kid.GetComponent<Animator>().GetBool("isCoughing"));
    }

    [Fact]
    public void SuperMoveTutorialGathersTheEnemiesCountsThemAndShowsTheButton()
    {
        Constants.Selected_Level = Constants.superMoveTutorial;
        var tutorial = new GameObject("Tutorial").AddComponent<tutorialScripts>();
        tutorial.blackScreen = new GameObject("Black");
        tutorial.blackScreen.SetActive(false);
        var group = new GameObject("SuperMoveEnemies");
        group.SetActive(false);
        var target = new GameObject("Target").transform;
        var enemies = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            enemies[i] = Companion(new Vector3(4 * (i + 1), 0, 0));
            enemies[i].GetComponent<AudioSource>().clip = null;
            var follow = enemies[i].AddComponent<superMoveFollow>();
            follow.target = target;
            follow.holdSound = Resources.Load<AudioClip>("hold");
        }
        var intro = Make<supermoveintroduction>();
        intro.supermoveEnemies = group; intro.enemies = enemies; intro.isTutorial = true;
        intro.SuperMoveButton = new GameObject("SuperMove"); intro.HandAnim = new GameObject("Hand");
        intro.HandAnim.SetActive(false);
        // The attack button's collider comes from a box parked far off at z 99.
        intro.AttackButton = Level.Box(new Vector3(0, 0, 99)).collider;

        // After 1.1 s the enemy group is active and the super move button is still hidden.
        StandIn.Run(1.1f, 0.1f);
        Assert.True(group.activeSelf);
        Assert.False(intro.SuperMoveButton.activeSelf);

        // Setting pingTutorial starts the gathering: within 0.5 s the attack button's collider is
        // off and the first enemy is moving with Translate 0.03.
        intro.pingTutorial = true;
        StandIn.Run(0.5f, 0.1f);
        Assert.False(intro.AttackButton.enabled);
        Assert.Equal(0.03f, enemies[0].GetComponent<Animator>().GetFloat("Translate"));
        Assert.True(Constants.enemySound);                  // one hold sound at a time
        // Three seconds later both enemies are counted and the second stands at the target with
        // Translate 0, while the black screen, the hand and the button are shown and the tutorial
        // is stored as 1.
        StandIn.Run(3f, 0.1f);
        Assert.Equal(2, Constants.superMoveEnemyCount);
        Assert.Equal(target.position, enemies[1].transform.position);
        Assert.Equal(0, enemies[1].GetComponent<Animator>().GetFloat("Translate"));
        Assert.True(tutorial.blackScreen.activeSelf && intro.HandAnim.activeSelf && intro.SuperMoveButton.activeSelf);
        Assert.Equal(1, PreferenceManager.getSuperMovetutorial());
    }
}

