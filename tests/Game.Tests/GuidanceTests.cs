// Guidance and hints: the guiding arrow, hints in order, blinking buttons, pointers and arrows.
using UnityEngine;
using Xunit;

public class GuidanceTests : GameTest
{
    static HintDesc Hint(Vector3 at, bool active, int kills = 0)
    {
        var hint = new GameObject("Hint").AddComponent<HintDesc>();
        hint.transform.position = at;
        hint.IsAcTive = active; hint.enemiesNeedtokilled = kills;
        return hint;
    }

    static NewGuidingArrow Arrow(out NavMeshAgent agent, out HintsSerialActivation hints, out GameObject checkpoint, params HintDesc[] list)
    {
        // The checkpoint sits 30 units behind the origin and starts active; the arrow decides when
        // it shows.
        checkpoint = new GameObject("EscapeCheckPoint") { tag = Constants.TANK3D_TAG_ESCAPE_CHECKPOINT };
        checkpoint.transform.position = new Vector3(0, 0, -30);
        agent = Level.Player(Vector3.zero).gameObject.AddComponent<NavMeshAgent>();
        hints = Make<HintsSerialActivation>("HintSerializer", "HintSerializer");
        hints.Hints = list;
        // All hints start inactive, so only the arrow or the serializer turns one on.
        foreach (var h in list) h.gameObject.SetActive(false);
        var arrow = Make<NewGuidingArrow>("Arrow");
        arrow.transform.SetParent(agent.transform);         // the arrow rides over the player
        arrow.agent = agent; arrow.HintsPos = hints;
        arrow.arrowSprite = arrow.gameObject.AddComponent<MeshRenderer>();
        // The arrow starts black and fully opaque, so the asserted red and green values come only
        // from the distance.
        arrow.ArrowColor = new Color(0, 0, 0, 1);
        return arrow;
    }

    [Fact]
    public void ArrowLeadsToTheCurrentHintThenToTheEscapeCheckpoint()
    {
        Constants.Selected_Level = 5;
        NavMeshAgent agent; HintsSerialActivation hints; GameObject checkpoint;
        // The first hint, at (20,0,0), is active; from the player at the origin it lies along +x,
        // so the arrow's yaw is 90 and the starting distance is 20.
        var arrow = Arrow(out agent, out hints, out checkpoint, Hint(new Vector3(20, 0, 0), true), Hint(new Vector3(0, 0, 20), false));
        StandIn.Run(0.2f, 0.05f);
        Assert.False(checkpoint.activeSelf);                // hidden until the hints are done
        Assert.Equal(90, arrow.transform.eulerAngles.y, 2);
        Assert.Equal(20, arrow.startingDistance, 3);

        agent.transform.position = new Vector3(10, 0, 0);
        StandIn.Frame(0.05f);
        Assert.Equal(1.275f, arrow.arrowSprite.material.color.r, 3);   // half way: 0.5 * 2.55

        // Moving on to the second hint, which is not marked active, leaves no active hint to
        // follow, and the arrow reports the hints as done.
        hints.currentHintnumber++;                          // as the password panel moves it on
        StandIn.Frame(0.05f);
        Assert.True(arrow.HintsCompleted);
        StandIn.Frame(0.05f);
        Assert.True(checkpoint.activeSelf);
        // From the player at (10,0,0) to (0,0,-30), the direction is (-10,-30); atan2(-10,-30) is
        // -161.565 degrees, which is 198.435 as a yaw.
        Assert.Equal(198.435f, arrow.transform.eulerAngles.y, 2);      // towards (0, 0, -30)
        // sqrt(10² + 30²) = sqrt(1000), about 31.62.
        Assert.Equal(Mathf.Sqrt(1000), arrow.remainingDistance, 3);
        // 31.62/20 is about 1.58, so the green value is (2 - 1.58) × 2.55, about 1.07.
        Assert.Equal((2 - Mathf.Sqrt(1000) / 20) * 2.55f, arrow.arrowSprite.material.color.g, 3);   // farther than at start: green
    }

    [Fact]
    public void CheckpointOfAGuardKeyLevelShowsOnlyWithTheKey()
    {
        Constants.Selected_Level = 5;
        // On a guard-key level, finishing the hints is not enough; the checkpoint waits for
        // KeyEquipped.
        Constants.GuardKeyLevel = true;
        NavMeshAgent agent; HintsSerialActivation hints; GameObject checkpoint;
        Arrow(out agent, out hints, out checkpoint, Hint(Vector3.one, false));
        StandIn.Run(0.3f, 0.05f);
        Assert.False(checkpoint.activeSelf);
        Constants.KeyEquipped = true;
        StandIn.Frame(0.05f);
        Assert.True(checkpoint.activeSelf);
    }

    [Fact]
    public void AboveLevelThirtyTheArrowSwitchesItselfOff()
    {
        Constants.Selected_Level = 31;
        NavMeshAgent agent; HintsSerialActivation hints; GameObject checkpoint;
        var arrow = Arrow(out agent, out hints, out checkpoint, Hint(Vector3.one, true));
        // At level 31 the arrow turns itself off and the checkpoint shows at once, even with a
        // hint still active.
        StandIn.Run(0.2f, 0.05f);
        Assert.False(arrow.gameObject.activeSelf);
        Assert.True(checkpoint.activeSelf);
    }

    [Fact]
    public void CurrentHintShowsOnceEnoughEnemiesAreKilled()
    {
        var first = Hint(Vector3.zero, true, 2);
        var second = Hint(Vector3.zero, true, 0);
        var off = Hint(Vector3.zero, false, 0);
        foreach (var h in new[] { first, second, off }) h.gameObject.SetActive(false);
        var hints = Make<HintsSerialActivation>();
        hints.Hints = new[] { first, second, off };

        Constants.enemieskilledinSession = 1;
        StandIn.Frame();
        // The second hint needs no kills, but it is not the current one, so it stays hidden.
        Assert.False(first.gameObject.activeSelf || second.gameObject.activeSelf);   // only the current one counts
        Constants.enemieskilledinSession = 2;
        StandIn.Frame();
        Assert.True(first.gameObject.activeSelf);
        // Index 2 points at a hint whose active flag is false, so it is not shown even though it
        // needs no kills.
        hints.currentHintnumber = 2;
        StandIn.Frame();
        Assert.False(off.gameObject.activeSelf);
    }

    [Fact]
    public void HintDialogPulsesThenSlidesThePanelInAndPausesASecondLater()
    {
        var panel = Make<AnimateTweenUsingPositionArray>("EquipPanel");
        // A single target of (0,5,0), reached over the panel's 0.5 s time.
        panel.positionTarget = new[] { new Vector3(0, 5, 0) };
        panel.time = 0.5f;
        var dialog = Make<ShowHintDailog>();
        dialog.EquipPanel = panel;
        StandIn.Run(0.5f, 0.05f);
        // The idle pulse reaches 1.1 at 0.5 s and returns to 1 by 1 s.
        Assert.Equal(1.1f, dialog.transform.localScale.x, 2);
        StandIn.Run(0.5f, 0.05f);
        Assert.Equal(1f, dialog.transform.localScale.x, 2);

        dialog.SendMessage("ShowDialog");
        StandIn.Run(0.9f, 0.05f);
        Assert.Equal(new Vector3(0, 5, 0), panel.transform.localPosition);
        // The panel has arrived, but the game is not paused yet; the pause follows about a second
        // after ShowDialog.
        Assert.Equal(1f, Time.timeScale);
        StandIn.Run(0.2f, 0.05f);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void PlayerAtTheDoorMakesTheKeyButtonBlinkSixLegsWithoutStacking()
    {
        var key = Make<KeyBlinking>("KeyToOpen", "KeyToOpen");
        // The key's blink target is a 1.5 scale, with 0.5 s for each leg.
        key.X = key.Y = key.Z = 1.5f; key.TimeToCompleteTween = 0.5f;
        var hammer = Make<KeyBlinking>("Hammer", "hammerBtn");
        // A 2-unit trigger at the origin; the player starts 20 units away, outside it.
        Level.Box(Vector3.zero, 2).AddComponent<StartKeyBlinking>();
        var player = Level.Player(new Vector3(0, 0, 20));
        StandIn.Frame(0.05f);

        player.transform.position = Vector3.zero;
        StandIn.Run(0.5f, 0.05f);
        Assert.Equal(1.5f, key.transform.localScale.x, 2);
        // The hammer is a KeyBlinking too, but only the key's tag is blinked, so the hammer stays
        // at 1.
        Assert.Equal(1f, hammer.transform.localScale.x, 2);
        player.transform.position = new Vector3(0, 0, 20); StandIn.Frame(0.05f);
        player.transform.position = Vector3.zero; StandIn.Frame(0.05f);  // again while blinking: ignored
        StandIn.Run(2.5f, 0.05f);
        Assert.False(LeanTween.isTweening(key.gameObject));
        // Six legs of 0.5 s take 3 s and end back at the starting scale of 1; the second entry did
        // not add more legs.
        Assert.Equal(1f, key.transform.localScale.x, 2);
    }

    [Fact]
    public void PointersBobOnLevelTwoOrForAllAndHideElsewhere()
    {
        // On level 3 only pointers marked for all levels stay shown.
        Constants.Selected_Level = 3;
        var hidden = Make<point_arrow>();
        var forAll = Make<point_arrow>();
        forAll.isforall = true;
        StandIn.Run(0.75f, 0.05f);
        Assert.False(hidden.gameObject.activeSelf);
        // The pointer bobs up to 1 by 0.75 s and back to 0 by 1.5 s.
        Assert.Equal(1f, forAll.transform.localPosition.y, 2);
        StandIn.Run(0.75f, 0.05f);
        Assert.Equal(0f, forAll.transform.localPosition.y, 2);
    }

    [Fact]
    public void StrangleArrowShowsOneSecondInOnListedLevels()
    {
        Constants.Selected_Level = 9;
        var arrow = new GameObject("Arrow"); arrow.SetActive(false);
        var script = Make<EnableArrow>();
        // Level 9 is in the list, so the arrow shows, but only after one second.
        script.levels = new[] { 4, 9 }; script.arrow = arrow;
        StandIn.Run(0.9f, 0.1f);
        Assert.False(arrow.activeSelf);
        StandIn.Run(0.2f, 0.1f);
        Assert.True(arrow.activeSelf);
    }

    [Fact]
    public void PathArrowsLightOneByOneThenAllGoOutAndStartOver()
    {
        var arrows = new Transform[3];
        for (int i = 0; i < 3; i++) { arrows[i] = new GameObject("A" + i).transform; arrows[i].gameObject.SetActive(false); }
        Make<ArrowPathScript>().arrows = arrows;
        // The first short frame lets the script start before the timed runs.
        StandIn.Frame(0.01f);
        StandIn.Run(0.24f, 0.01f);
        // By 0.25 s two arrows are lit; the third is not yet.
        Assert.True(arrows[0].gameObject.activeSelf && arrows[1].gameObject.activeSelf);
        Assert.False(arrows[2].gameObject.activeSelf);
        StandIn.Run(0.1f, 0.01f);                           // third lit, then all out: a 0.3 s cycle
        Assert.False(arrows[0].gameObject.activeSelf || arrows[2].gameObject.activeSelf);
        StandIn.Run(0.1f, 0.01f);
        Assert.True(arrows[0].gameObject.activeSelf);
    }

    [Fact]
    public void WorldPointerFacesTheMainCameraAndBobsByItsMagnitude()
    {
        var cam = Make<Camera>("Main", "MainCamera");
        cam.transform.position = new Vector3(10, 0, 0);
        var pointer = new GameObject("Pointer");
        pointer.transform.localPosition = new Vector3(0, 2, 0);
        var script = pointer.AddComponent<SceneToUIPosition>();
        // isPointer and magnitude are non-public, so they are set through reflection.
        SetField(script, "isPointer", true);
        SetField(script, "magnitude", 3f);
        StandIn.Run(1f, 0.05f);
        // The bob adds the magnitude to the starting height: 2 + 3 = 5.
        Assert.Equal(5f, pointer.transform.localPosition.y, 2);
        StandIn.Frame(0.05f);
        Vector3 look = (cam.transform.position - pointer.transform.position).normalized;
        // The pointer turns towards the camera found by the MainCamera tag; up to 1 degree of
        // error is accepted.
        Assert.InRange(Vector3.Angle(look, pointer.transform.forward), 0f, 1f);
    }
}
