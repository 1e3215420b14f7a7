/*
 * Tests of the game scene, which the constructor builds again for each test. Each test drives
 * simulated time with Engine.Frame or Engine.Run and input with Host. It then checks components
 * looked up by type or by name, and console text captured through Log. Most tests run one frame
 * before reading any state, so that the scene's scripts have started.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

/// <summary>The game scene: next scene, joystick, nav test, enemy spawn and gun button.</summary>
public class GameTests : SceneTest
{
    public GameTests() => Scenes.Game();

    [Fact]
    public void NextSceneLoadsNewmenuOnceMiliPayIsInitialised()
    {
        // Log returns everything written to the console while 0.1 s of simulated time runs.
        var log = Log(() => Engine.Run(0.1f));
        Assert.Equal("Newmenu", SceneManager.GetActiveScene().name);
        // Splitting on the marker gives two pieces when it occurs exactly once, so the scene load
        // is logged a single time and not repeated on later frames.
        Assert.Equal(2, log.Split("Scene loaded: Newmenu").Length);
    }

    [Fact]
    public void JoystickKnobStaysInRangeSetsTheAxesAndReturns()
    {
        Engine.Frame();
        var stick = Find<MobileJoystick>();
        Assert.True(CrossPlatformInputManager.AxisExists("Horizontal"));

        // A 300-unit drag is far past the knob's range. The knob must be clamped to MovementRange,
        // and the horizontal value must still come out close to 1.
        Host.Drag("MobileJoystick", 300f, 40f);
        Assert.True(stick.transform.localPosition.magnitude <= stick.MovementRange);
        Assert.InRange(stick.x, 0.9f, 1f);
        Assert.Equal(stick.y, CrossPlatformInputManager.GetAxis("Vertical"));

        // Half a second after the drag, the knob is back at the centre and the axis reads zero
        // again.
        Engine.Run(0.5f);
        Assert.Equal(0f, stick.transform.localPosition.magnitude);
        Assert.Equal(0f, CrossPlatformInputManager.GetAxis("Horizontal"));

        // Deactivating the joystick must remove the axis it registered.
        stick.gameObject.SetActive(false);
        Assert.False(CrossPlatformInputManager.AxisExists("Horizontal"));
    }

    [Fact]
    public void NavSendsTheAgentToThePlayerOrFallsBackToTheMouse()
    {
        Engine.Frame();
        var agent = Find<NavMeshAgent>();
        // After one frame, the agent is already heading for (5, 0, 3).
        Assert.Equal(new Vector3(5f, 0f, 3f), agent.destination);

        // With the agent disabled and the player moved, the frame must write the given marker to
        // the log and leave the old destination in place.
        agent.enabled = false;
        Named("Player").transform.localPosition = new Vector3(1f, 0f, 1f);
        Assert.Contains("12222222222", Log(Engine.Frame));
        Assert.Equal(new Vector3(5f, 0f, 3f), agent.destination);
    }

    [Theory]
    [InlineData(true, 1)]
    [InlineData(false, 0)]
    public void EnemySpawnMakesOneEnemyOnlyWithIsSpawn(bool isSpawn, int count)
    {
        var spawn = Find<EnemySpawn>();
        // isSpawn is set before the first frame, so it decides whether the opening spawn happens.
        // Both the counter and the number of live clones must agree.
        spawn.isSpawn = isSpawn;
        Engine.Frame();
        Assert.Equal(count, spawn.NowCount);
        Assert.Equal(count, Engine.Objects.FindAll(o => o.name == "EnemyPf(Clone)").Count);
    }

    /// <summary>
    /// Test double for the gun selector. Each SelectGun2 call adds one to selected, so the count
    /// shows how often the button reached it by method name.
    /// </summary>
    class GunSelect : MonoBehaviour
    {
        public int selected;
        void SelectGun2() => selected++;
    }

    [Fact]
    public void GunButtonSendsItsFunctionToGunSelect()
    {
        var gun = Named("Gun_Select").AddComponent<GunSelect>();
        Engine.Frame();
        // The "Delay" message to the button must end in exactly one SelectGun2 call.
        Host.Send("custembtn", "Delay", null);
        Assert.Equal(1, gun.selected);
    }
}
