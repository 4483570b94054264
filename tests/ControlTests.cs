/*
 * Drives the car level "Game 1" and single-script scenes frame by frame to check the punch button,
 * the key-driven scripts, timed rotation and movement, MagicAttack's timed deactivation and the
 * control buttons' click sound. PlayGame1 stores CarLevelID before opening the scene and plays 4.1
 * seconds, by which time Game1Tests shows the player has spawned, then keeps the punch script and
 * the first enemy. Play<T> opens a scene holding one object with T, filled by Inspector; the
 * optional set callback runs inside the build, so its changes are in place before the script's
 * Awake and OnEnable, and one frame runs before it returns.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The punch button on the spawned car in "Game 1", and the small control and effect scripts.
/// </summary>
public class ControlTests : GameTest
{
    punch1interatable punch;
    Transform guard;

    void PlayGame1(int carLevelID = 0)
    {
        PlayerPrefs.SetInt("CarLevelID", carLevelID);
        Game1.Register();
        Host.Open("Game 1");
        Host.Run(4.1f);
        punch = Find<punch1interatable>();
        guard = Object.FindObjectsOfType<EnemyAI>()[0].transform;
    }

    static T Play<T>(System.Action<T> set = null) where T : MonoBehaviour
    {
        T script = null;
        Open(() =>
        {
            script = Inspector.Fill(new GameObject(typeof(T).Name).AddComponent<T>());
            set?.Invoke(script);
        });
        Host.Frame();
        return script;
    }

    [Fact]
    public void PunchStrikesTheEnemiesInReachAndHidesTheButton()
    {
        PlayGame1();
        Transform sentry = Object.FindObjectsOfType<EnemyAI>()[1].transform;
        // Only the guard is brought within reach, 1.5 along z; the second enemy stays where the
        // scene put it and must survive.
        guard.position = new Vector3(0, 0, 1.5f);
        punch.OnPointerDown(null);
        Assert.Single(punch.mypunch.played);
        Assert.False(punch.GetComponent<Image>().enabled);
        punch.OnPointerUp(null);
        // Destroy takes effect at the end of the frame, so the guard only compares equal to null
        // after this frame.
        Host.Frame();
        Assert.True(guard == null);
        Assert.False(sentry == null);
        // At the default car level the button stays hidden even two seconds on; level 10 below
        // brings it back at one second.
        Host.Run(2);
        Assert.False(punch.GetComponent<Image>().enabled);
    }

    [Fact]
    public void AtLevelTenThePunchImageComesBackAfterT()
    {
        PlayGame1(10);
        punch.OnPointerDown(null);
        punch.OnPointerUp(null);
        BecomesTrueAt(1, () => punch.GetComponent<Image>().enabled);
    }

    [Fact]
    public void WhileDefendIsHeldAStrikeDoesNothing()
    {
        PlayGame1();
        punch.updateEveryFrame = true;
        guard.position = new Vector3(0, 0, 50);
        punch.OnPointerDown(null);
        Host.Frame();
        // The button is still held from the first press, so a second press with the guard in reach
        // must not kill it; only after the release does the next press strike.
        guard.position = new Vector3(0, 0, 1);
        punch.OnPointerDown(null);
        Host.Frame();
        Assert.False(guard == null);
        punch.OnPointerUp(null);
        Host.Frame();
        punch.OnPointerDown(null);
        Host.Frame();
        Assert.True(guard == null);
    }

    [Fact]
    public void LaserLightIsHiddenUntilTheAKey()
    {
        LaserLight laser = Play<LaserLight>(l => l.gameObject.AddComponent<Renderer>());
        Assert.False(laser.GetComponent<Renderer>().enabled);
        Host.PressKey(KeyCode.A);
        Host.Frame();
        Assert.True(laser.GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void PauseScreenKeysStopAndRestartTime()
    {
        Play<PauseScreen>();
        Host.PressKey(KeyCode.P);
        Host.Frame();
        Assert.Equal(0, Time.timeScale);
        Host.PressKey(KeyCode.U);
        Host.Frame();
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void RotateTurnsByItsSpeedEachSecond()
    {
        Rotate rotate = Play<Rotate>(r => r.rotationSpeed = new Vector3(0, 90, 0));
        Host.Run(0.98f);
        Near(new Vector3(1, 0, 0), rotate.transform.forward);
    }

    [Fact]
    public void CubeMovesAlongItsOwnXAxis()
    {
        cubemove cube = Play<cubemove>(c => c.transform.Rotate(new Vector3(0, 90, 0), Space.Self));
        Host.Run(0.98f);
        Near(new Vector3(0, 0, -1), cube.transform.position);
    }

    [Fact]
    public void MagicAttackDeactivatesAfterItsLifeTime()
    {
        MagicAttack attack = Play<MagicAttack>(a =>
        {
            // The body is put to sleep and the object made inactive during the build, so the
            // activation below is what wakes the body.
            a.gameObject.AddComponent<Rigidbody>().Sleep();
            a.gameObject.SetActive(false);
        });
        Rigidbody body = attack.GetComponent<Rigidbody>();
        attack.gameObject.SetActive(true);
        Assert.False(body.IsSleeping());
        BecomesTrueAt(1, () => !attack.gameObject.activeSelf);
        Assert.True(body.IsSleeping());
    }

    [Fact]
    public void DisablingMagicAttackCancelsItsPendingCall()
    {
        MagicAttack attack = Play<MagicAttack>(a => a.gameObject.AddComponent<Rigidbody>());
        // Deactivating at 0.5 s cancels the call due at 1 s; 0.7 s after reactivation, 1.2 s in
        // all, the object must still be active, since the fresh call is due a second after
        // reactivation.
        Host.Run(0.5f);
        attack.gameObject.SetActive(false);
        attack.gameObject.SetActive(true);
        Host.Run(0.7f);
        Assert.True(attack.gameObject.activeSelf);
    }

    [Fact]
    public void EachControlButtonPlaysTheClick()
    {
        CarControlsSettings settings = Play<CarControlsSettings>();
        settings.SteeringControls();
        settings.TiltControl();
        settings.ButtonsControls();
        Assert.Equal(3, settings.buttonAudioSource.played.Count);
    }
}
