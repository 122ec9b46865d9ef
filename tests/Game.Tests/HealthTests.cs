// Health, kills and drops: HealthController, KillBonusManager, bloodSpillScript, critical_shot,
// BloodSplatterStickMan, disableGiftCollider.
using System.Linq;
using UnityEngine;
using Xunit;

public class HealthTests : GameTest
{
    /// <summary>
    /// Starts a level 6 gameplay scene in the given mode. The escape flag and the enemies values go
    /// into the level definition, and tests read the enemies back from Enemies in the same order.
    /// Continue is pressed before returning, so the clock and enemy AI are already running when a
    /// test starts hitting things.
    /// </summary>
    static GameplayScene Play(Constants.GAME_MODE mode, bool escape, params float[] enemies)
    {
        Constants.SelectedGameMode = mode;
        Constants.Selected_Level = 6;
        GameplayScene.Def("LevelDetails_StickMan/Lvl6", escape, enemies);
        var scene = new GameplayScene();
        StandIn.Run(1.3f, 0.05f);   // the kill bonus manager takes the enemies after 1.2 s
        scene.hud.onMissionContinuePressed();
        return scene;
    }

    // The player's fist, switched on by the swing's animation event as weaponColliderHandler does.
    static void Punch(GameplayScene s, GameObject enemy, float damage)
    {
        // Reuses the fist made by an earlier call, so a test can punch many times while the player
        // keeps one Weapon and one weaponColliderHandler. Adding the handler a second time would
        // give the player two of them.
        var fist = s.player.transform.Find("Fist");
        if (fist == null)
        {
            fist = new GameObject("Fist").transform;
            fist.SetParent(s.player.transform);
            // A trigger collider, so a hit is reported through trigger contact rather than by
            // physics pushing the enemy.
            fist.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            fist.gameObject.AddComponent<Weapon>();
            s.player.AddComponent<weaponColliderHandler>().weapons = new[] { fist.gameObject };
        }
        // Damage is set on every call, so one fist can deal 10 on one punch and 100 on the next.
        fist.GetComponent<Weapon>().hitDamage = damage;
        // Placing the fist on the enemy makes its collider overlap the enemy as soon as it is
        // switched on.
        fist.position = enemy.transform.position;
        s.player.SendMessage("enable_weapon_collider");
        // The short run lets physics see the overlap while the collider is on. The run after
        // switching it off leaves it fully off before the next Punch switches it on again.
        StandIn.Run(0.05f);
        s.player.SendMessage("disable_weapon_collider");
        StandIn.Run(0.05f);
    }

    [Fact]
    public void KillingEveryEnemyOfARiotLevelCountsDropsAndCompletesIt()
    {
        PreferenceManager.setRiotLevel(6);
        var s = Play(Constants.GAME_MODE.RIOT, false, 5f, -5f);
        var enemies = s.Enemies;
        // Unity only reports trigger contacts when one side has a Rigidbody. Kinematic keeps the
        // enemies from falling or being pushed.
        foreach (var e in enemies) e.AddComponent<Rigidbody>().isKinematic = true;

        // 40 damage is enough to kill, and health ends at 0 rather than below it.
        Punch(s, enemies[0], 40);
        var dead = enemies[0].GetComponent<AIController>();
        Assert.Equal(0f, enemies[0].GetComponent<HealthController>().health);
        Assert.Equal("1", s.bonus.killedbar.text);
        Assert.True(dead.isDead);
        Assert.False(dead.enabled);
        // The dead enemy here and the dead player in PlayerHitFlinchesAndDeathEndsTheGame both
        // leave the State integer at 2.
        Assert.Equal(2, enemies[0].GetComponent<Animator>().GetInteger("State"));
        // The dead enemy's own weapon is switched off.
        Assert.False(enemies[0].GetComponent<AttackAnimationEventReciever>().weapon.gameObject.activeSelf);
        // Single throws unless exactly one CashBonus exists. One riot kill makes one drop, worth
        // 25 and placed where the enemy stood.
        var drop = GameObject.FindGameObjectsWithTag("CashBonus").Single();
        Assert.Equal(25, drop.GetComponent<Bonus>().value);
        Assert.Equal(enemies[0].transform.position, drop.transform.position);
        // One of the two enemies is still alive, so the level must not end yet.
        Assert.False(s.hud.getLevelOver());

        Punch(s, enemies[1], 40);
        // The last kill ends the level and saves the riot level as 6 + 1 = 7.
        Assert.True(s.hud.getLevelOver());
        Assert.Equal(7, PreferenceManager.getRiotLevel());
        StandIn.Run(7.5f, 0.05f);
        // Unity's == reports destroyed objects as null, which is how the removed bodies are
        // detected here.
        Assert.True(enemies[0] == null && enemies[1] == null);   // bodies removed
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void HitEnemyFlinchesAndTheFirstSwingKillIsACriticalShot()
    {
        var s = Play(Constants.GAME_MODE.ESCAPE, true, 5f, -5f);
        foreach (var e in s.Enemies) e.AddComponent<Rigidbody>().isKinematic = true;
        var a = s.Enemies[0].GetComponent<HealthController>();
        var b = s.Enemies[1].GetComponent<HealthController>();
        var anim = s.player.GetComponent<Animator>();
        GameObject hit = null;
        // Records the object the enemy reports as hit, so the test can check the flinch belongs to
        // this enemy.
        a.onHit += go => hit = go;

        s.player.SendMessage("OnAttackStart");   // the attack button pressed
        Assert.True(anim.GetBool("Attacking"));
        // 10 damage leaves the enemy alive. Its hudOverride is set while it flinches and clears
        // again within 1.2 s.
        Punch(s, a.gameObject, 10);
        Assert.Same(a.gameObject, hit);
        Assert.True(a.GetComponent<AIController>().hudOverride);
        StandIn.Run(1.2f);
        Assert.False(a.GetComponent<AIController>().hudOverride);
        Punch(s, a.gameObject, 100);   // same swing: still the first hit, so critical
        s.player.SendMessage("OnAttackEnd");   // released
        Assert.False(anim.GetBool("Attacking"));
        // A kill made in the same swing that first hit the enemy counts as critical: the banner
        // shows, cash becomes 10 and the count becomes 1. The banner hides again within 2.1 s.
        Assert.True(s.hud.CriticalShot.activeSelf);
        Assert.Equal("10", s.hud.txtCash.text);
        Assert.Equal(1, Constants.critical_shot_count);
        StandIn.Run(2.1f);
        Assert.False(s.hud.CriticalShot.activeSelf);

        s.player.SendMessage("OnAttackStart");
        Punch(s, b.gameObject, 10);
        s.player.SendMessage("OnAttackEnd");
        // The frame between the release and the new press makes them two separate swings.
        StandIn.Frame();
        s.player.SendMessage("OnAttackStart");
        Punch(s, b.gameObject, 100);   // second swing
        // Enemy b was first hit in the previous swing, so this kill is not critical. The count
        // stays 1 and the cash stays 10.
        Assert.Equal(1, Constants.critical_shot_count);
        Assert.Equal("10", s.hud.txtCash.text);
    }

    [Fact]
    public void PlayerHitFlinchesAndDeathEndsTheGame()
    {
        var s = Play(Constants.GAME_MODE.ESCAPE, true, 5f);
        var hp = s.player.GetComponent<HealthController>();
        var anim = s.player.GetComponent<Animator>();
        // 25 damage from full health makes the bar show the share lost, 25/100 = 0.25. The hit
        // flag clears within 0.2 s.
        hp.getHitWithDamage(25, 0, true);
        Assert.True(anim.GetBool("GotHits"));
        Assert.Equal(0.25f, s.hud.healthBar.Value, 3);
        StandIn.Run(0.2f);
        Assert.False(anim.GetBool("GotHits"));

        // 80 more on the 75 left would go negative, but health stops at 0 and the player dies.
        hp.getHitWithDamage(80, 0, true);
        Assert.Equal(0f, hp.health);
        Assert.True(s.player.GetComponent<Controller3DExample>().isDead);
        Assert.Equal(2, anim.GetInteger("State"));
        // The death turns root motion on and the CharacterController off. 0.6 s later the level is
        // over and player control is disabled.
        Assert.True(anim.applyRootMotion);
        Assert.False(s.player.GetComponent<CharacterController>().enabled);   // colliders off
        StandIn.Run(0.6f);
        Assert.True(s.hud.getLevelOver());
        Assert.False(s.player.GetComponent<Controller3DExample>().enabled);
        hp.getHitWithDamage(10, 0, true);   // the dead take no more hits
        // The bar stays at 1, all health lost, because the last hit changed nothing.
        Assert.Equal(1f, s.hud.healthBar.Value);
    }

    [Fact]
    public void GiftsKeysAndTheTutorialGiftFollowTheDeadEnemysFlagsAndEscapeLevelsGoOn()
    {
        var s = Play(Constants.GAME_MODE.ESCAPE, true, 5f, -5f);
        // The holy effect and the key are plain objects. The key carries its tag so that it and
        // its copies can be counted by tag.
        s.bonus.HolyEffect = new GameObject("Holy");
        s.bonus.key = new GameObject("KeyDrop");
        s.bonus.key.tag = "KeyDrop";
        var e = s.Enemies;
        // Neither enemy gives a cash bonus, and both are set to drop health.
        foreach (var h in e.Select(x => x.GetComponent<HealthController>())) { h.canGiveBonus = false; h.dropType = Bonus.BonusType.HEALTH; }
        e[0].GetComponent<AIController>().have_gifts = e[0].GetComponent<AIController>().have_key = true;
        // The second argument, 3, reappears as the Animator's DeathType once the enemy is dead.
        e[0].GetComponent<HealthController>().getHitWithDamage(100, 3, true);
        StandIn.Run(2.1f);
        Assert.Equal(3, e[0].GetComponent<Animator>().GetInteger("DeathType"));
        // Each of the three gift prefabs has become a 25-point health bonus, following the dead
        // enemy's drop type.
        Assert.All(new[] { s.bonus.gift1, s.bonus.gift2, s.bonus.gift3 }, g =>
        {
            Assert.Equal(Bonus.BonusType.HEALTH, g.GetComponent<Bonus>().bonusType);
            Assert.Equal(25, g.GetComponent<Bonus>().value);
        });
        // Only one gift is spawned: a clone of one of the Gift prefabs.
        Assert.Single(GameObject.FindObjectsOfType<Bonus>(), b => b.name.StartsWith("Gift") && b.name.EndsWith("(Clone)"));
        // Two KeyDrop objects exist: the key object set above and the one clone dropped because
        // have_key is set.
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("KeyDrop").Length);
        Assert.Empty(GameObject.FindGameObjectsWithTag("CashBonus"));   // only a bonus-giving enemy drops

        // On the fight tutorial level the first gift is the tutorial's.
        Constants.Selected_Level = Constants.fightTutorialLevel;
        // e[1] also has gifts. On the tutorial level its first gift is the TutorialGift prefab
        // instead.
        e[1].GetComponent<AIController>().have_gifts = true;
        e[1].GetComponent<HealthController>().getHitWithDamage(100, 0, true);
        StandIn.Run(2.1f);
        Assert.Single(GameObject.FindObjectsOfType<Transform>(), t => t.name == "TutorialGift(Clone)");
        Assert.False(s.hud.getLevelOver());   // all dead, but an escape level ends at its exit
    }

    [Fact]
    public void TwentyGunHitsOfFiveTurnTheDeadEnemysCollidersOff()
    {
        var e = Actors.Enemy(Vector3.zero);
        // 20 hits of 5 add up to 100 damage, each passed with 1 as the second argument.
        for (int i = 0; i < 20; i++) e.GetComponent<HealthController>().getHitWithDamage(5, 1, true);
        Assert.False(e.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void DestroyedFurnitureDropsHealthAndTimeAtDeathAndAsItsDeathAnimationEnds()
    {
        var s = Play(Constants.GAME_MODE.ESCAPE, true, -8f, -6f, -4f, -2f, 0f, 2f, 4f, 6f);
        s.bonus.healthBonus = StandIn.MakeAsset(new GameObject("HealthDrop"));
        s.bonus.TimeBonus = StandIn.MakeAsset(new GameObject("TimeDrop"));
        // Counts spawned copies by Unity's "(Clone)" suffix, which leaves the asset itself out of
        // the count.
        int Drops(string name) => GameObject.FindObjectsOfType<Transform>().Count(t => t.name == name + "(Clone)");
        // A fixed seed makes Unity's random drop choices the same on every run, so the test gets
        // both drop kinds across the eight pieces every time.
        Random.InitState(2);
        foreach (var h in s.Enemies.Select(e => e.GetComponent<HealthController>()))
        {
            // As furniture, each of the eight takes 30 damage, which destroys it.
            h.characterType = HealthController.ObjectType.FURNITURE;
            h.getHitWithDamage(30, 0, true);
        }
        int health = Drops("HealthDrop"), time = Drops("TimeDrop");
        // Drops appear at once on destruction, and more appear after 2.1 s as the death animations
        // end.
        Assert.True(health > 0 && time > 0);
        StandIn.Run(2.1f);
        Assert.True(Drops("HealthDrop") > health && Drops("TimeDrop") > time);
    }

    [Fact]
    public void SurvivalKillsCountForTheSessionAndNeverCompleteTheLevel()
    {
        // Survival mode has no enemies in its level definition, so the enemy is made from the
        // prefab instead.
        var s = Play(Constants.GAME_MODE.SURVIVAL, false);
        var enemy = Object.Instantiate(s.enemyPrefab);
        // The enemy is registered with SurvialOnDeath and given a frame to start before it is
        // killed.
        s.bonus.SurvialOnDeath(enemy);
        StandIn.Frame();
        enemy.GetComponent<HealthController>().getHitWithDamage(100, 0, true);
        // The kill counts as 1 for the session, but it does not end a survival level.
        Assert.Equal(1, Constants.lastSurvKilled);
        Assert.False(s.hud.getLevelOver());
    }

    [Fact]
    public void BloodSpillsAfterDeathAndTheSplatterReturnsToItsPool()
    {
        var s = Play(Constants.GAME_MODE.ESCAPE, true, 5f);
        var e = s.Enemies[0];
        // The splatter is parked inactive under the enemy with a 0.5 s recycle time and handed to
        // its HealthController.
        var splat = new GameObject("Splat").AddComponent<BloodSplatterStickMan>();
        splat.transform.SetParent(e.transform);
        splat.recycleTime = 0.5f;
        splat.gameObject.SetActive(false);
        e.GetComponent<HealthController>().BloodSplatter = splat;
        var pool = e.GetComponent<bloodSpillScript>().bloodSpill;
        // The blood pool starts at zero scale, so nothing is visible before the death.
        Assert.Equal(Vector3.zero, pool.transform.localScale);

        e.GetComponent<HealthController>().getHitWithDamage(100, 0, true);
        // The death switches the splatter on. 0.6 s later, past its 0.5 s recycle time, it is
        // gone.
        Assert.True(splat.gameObject.activeSelf);
        StandIn.Run(0.6f);
        Assert.True(splat == null);
        StandIn.Run(2.5f);   // 1 s to the spill, 1 s wait, then it grows (to 0.2-0.4 over 3-6 s)
        // Part-way through growing, the pool is visible but under its 0.4 cap. 3 s later it has
        // grown by at least 0.01 more and is still within the cap.
        float early = pool.transform.localScale.y;
        Assert.InRange(early, 0.001f, 0.4f);
        StandIn.Run(3f);
        Assert.InRange(pool.transform.localScale.y, early + 0.01f, 0.4f);
    }

    [Fact]
    public void GiftCollidersGoOnceTheGiftIsTakenAndTheCriticalTextPulsesOnce()
    {
        // disableGiftCollider survives while no gift has been taken, and destroys itself within
        // one frame once gotGift is set.
        var collider = Make<disableGiftCollider>();
        StandIn.Frame();
        Assert.True(collider != null);
        Constants.gotGift = true;
        StandIn.Frame();
        Assert.True(collider == null);

        var text = new GameObject("Critical");
        text.SetActive(false);
        // The component is added while the object is inactive, so switching the object on is what
        // starts the pulse tween.
        text.AddComponent<critical_shot>();
        text.SetActive(true);
        Assert.True(LeanTween.isTweening(text));
        text.SetActive(false);
        text.SetActive(true);   // no second pulse while one runs
        // After 6.5 s the single pulse has finished.
        StandIn.Run(6.5f);
        Assert.False(LeanTween.isTweening(text));
    }
}
