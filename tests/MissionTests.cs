/*
 * Exercises the mission trigger scripts. Play<T> builds only the game-state part of a level, adds
 * T on a body named after the type and lets the caller configure it. It then adds a Player-tagged
 * body as the contact source and runs one frame. Tests touch triggers with that body, advance
 * Host's clock and check panels, typed objective text, audio, and the level won or failed screens.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The mission triggers, in a level scene with its GameStateManager; contacts come from a
/// Player-tagged body.
/// </summary>
public class MissionTests : GameTest
{
    GameStateManager gameState;
    GameObject player;

    T Play<T>(System.Action<T> set = null) where T : MonoBehaviour
    {
        T script = null;
        Open(() =>
        {
            Game1.BuildGameState();
            // The set callback runs inside the build, before the frame below, so values such as
            // mytext are already assigned by then.
            script = Inspector.Fill(Body(typeof(T).Name).AddComponent<T>());
            set?.Invoke(script);
        });
        gameState = GameStateManager.instance;
        player = Body("Player", "Player");
        Host.Frame();
        return script;
    }

    /// <summary>
    /// From now, the panel hides at hideAt seconds and the level is won at winAt.
    /// </summary>
    void HidesThenWins(GameObject panel, float hideAt, float winAt)
    {
        // The second wait starts where the first ended, so its length is winAt minus hideAt, less
        // 0.1 s. For hideAt 9 and winAt 11 it is 1.9 s.
        BecomesTrueAt(hideAt, () => !panel.activeSelf);
        BecomesTrueAt(winAt - hideAt - 0.1f, () => gameState.levelCompletedScreen.activeSelf);
    }

    static string Typed(TextTyper typer)
    {
        return typer.GetComponent<Text>().text;
    }

    [Fact]
    public void ConeAlarmsOnceAndFailsTheLevelOnceThreeSecondsAfterTheFirstContact()
    {
        int fails = 0;
        // Counts log messages equal to "here". The count shows the fail path runs once despite two
        // contacts.
        Debug.logged += message => fails += message == "here" ? 1 : 0;
        cONE cone = Play<cONE>(c =>
        {
            c.gameObject.AddComponent<Renderer>();
            c.material = new Material[] { new Material(), new Material() };
        });
        Renderer renderer = cone.GetComponent<Renderer>();
        Assert.Same(cone.material[0], renderer.sharedMaterial);
        // The first contact swaps the renderer's shared material from the first entry to the
        // second. A second contact at 1 s plays no second alarm. The fail screen is still hidden
        // at 2.9 s and shown by 4.4 s.
        Touch(cone, player);
        Assert.Same(cone.material[1], renderer.sharedMaterial);
        Host.Run(1);
        Touch(cone, player);
        Assert.Single(cone.emergency.played);
        Host.Run(1.9f);
        Assert.False(gameState.levelFailScreen.activeSelf);
        Host.Run(1.5f);
        Assert.True(gameState.levelFailScreen.activeSelf);
        Assert.Equal(1, fails);
    }

    [Fact]
    public void CamOnOffSwitchesToTheSecondCamera()
    {
        CAmOnOff switcher = Play<CAmOnOff>();
        // The body is tagged mycam. Touching it turns that camera off and turns cam2 on.
        GameObject camera = Body("Camera", "mycam");
        Touch(switcher, camera);
        Assert.False(camera.activeSelf);
        Assert.True(switcher.cam2.activeSelf);
    }

    [Fact]
    public void DoorOpensOnEntryAndClosesOnExit()
    {
        DoorOpen door = Play<DoorOpen>();
        Touch(door, player);
        Assert.True(door.anim.GetBool("open"));
        Assert.False(door.anim.GetBool("close"));
        Assert.Single(door.clip.played);
        // Exit reverses the two animator flags and plays the clip a second time.
        Touch(door, player, "OnTriggerExit");
        Assert.False(door.anim.GetBool("open"));
        Assert.True(door.anim.GetBool("close"));
        Assert.Equal(2, door.clip.played.Count);
    }

    [Fact]
    public void ClearingTheEnemiesShowsTheKeyAndTheObjectiveOnce()
    {
        GameObject enemy = null;
        EnemyScriptenablecube cube = Play<EnemyScriptenablecube>(c =>
        {
            c.mytext = "Take the key";
            enemy = Body("Enemy", "Enemy");
        });
        // The panel stays hidden while an enemy exists. Once the enemy is destroyed at 1 s, the
        // key and the panel appear by 3 s. The panel hides by 11.1 s and is still hidden 11 s
        // later, so it shows only once.
        Host.Run(1);
        Assert.False(cube.panel.activeSelf);
        Object.Destroy(enemy);
        Host.Run(2);
        Assert.True(cube.panel.activeSelf);
        Assert.True(cube.key.activeSelf);
        Assert.Equal("Take the key", Typed(cube.objectiveTextTyper));
        Host.Run(8.1f);
        Assert.False(cube.panel.activeSelf);
        Host.Run(11);
        Assert.False(cube.panel.activeSelf);
    }

    [Fact]
    public void MissionL5HidesThePanelAtTenAndWinsAtTwelve()
    {
        missionL5 mission = Play<missionL5>(m => m.mytext = "Open the gate");
        mission.key.SetActive(true);
        Touch(mission, player);
        Assert.True(mission.panel.activeSelf);
        Assert.False(mission.key.activeSelf);
        // After this 1 s wait, hiding 9 s and winning 11 s later gives the 10 and 12 s in the test
        // name. So the second contact does not restart the timer.
        Host.Run(1);
        Touch(mission, player);
        HidesThenWins(mission.panel, 9, 11);
        Assert.Equal("Open the gate", Typed(mission.objectiveTextTyper));
        RetryPaysNothing(gameState);
    }

    [Fact]
    public void MissionS2WinsTwelveSecondsAfterTheEnemiesAreCleared()
    {
        missionS2 mission = Play<missionS2>(m => m.mytext = "Area clear");
        // With no enemy in the scene, the panel shows at once and the timed hide and win count
        // from the first frame.
        Assert.True(mission.panel.activeSelf);
        HidesThenWins(mission.panel, 10, 12);
        Assert.Equal("Area clear", Typed(mission.objectiveTextTyper));
    }

    [Fact]
    public void MissionS2EnteredWinsAtFifteenAndTheClearedPathNoLongerRuns()
    {
        GameObject enemy = null;
        missionS2 mission = Play<missionS2>(m => enemy = Body("Enemy", "Enemy"));
        Assert.False(mission.panel.activeSelf);
        Touch(mission, player);
        Assert.True(mission.panel.activeSelf);
        // Entering turns the mission object off, turns compenion on and turns compenionoff off.
        Assert.False(mission.gameObject.activeSelf);
        Assert.True(mission.compenion.activeSelf);
        Assert.False(mission.compenionoff.activeSelf);

        Object.Destroy(enemy);
        // Reactivating after the enemy is gone must not start the cleared path's 10 and 12 s
        // timings. The entered timings of 13 and 15 s are expected instead.
        mission.gameObject.SetActive(true);
        HidesThenWins(mission.panel, 13, 15);
    }

    [Fact]
    public void Missions1GoesOnAfterTurningItselfOff()
    {
        missions1 mission = Play<missions1>(m => m.mytext = "Follow him");
        Touch(mission, player);
        Assert.True(mission.panel.activeSelf);
        Assert.False(mission.gameObject.activeSelf);
        Assert.True(mission.compenion.activeSelf);
        Assert.False(mission.compenionoff.activeSelf);
        // The hide and win still arrive at 13 and 15 s even though the object turned itself off on
        // contact.
        HidesThenWins(mission.panel, 13, 15);
    }

    [Fact]
    public void BumpingTheWallWarnsForTP()
    {
        OnColliderEnter wall = Play<OnColliderEnter>(w => w.t_P = 3);
        // The collision is delivered by message, with the player as the other body. A t_P of 3
        // keeps the warning up for 3 s: it is visible at 2.9 s and gone by 3.1 s.
        wall.SendMessage("OnCollisionEnter", new Collision(player));
        Assert.True(wall.panel.activeSelf);
        Host.Run(2.9f);
        Assert.Equal("Dont Try To CamOut First Kill The Security Guard", Typed(wall.objectiveTextTyper));
        Assert.True(wall.panel.activeSelf);
        Host.Run(0.2f);
        Assert.False(wall.panel.activeSelf);
    }
}
