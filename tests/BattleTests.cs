/*
 * Plays the battle scene through the typed commands that Play sends and checks what the game's
 * scripts do there: driving, aiming, firing, reloading, damage, the end panels and the rules that
 * hold a tank still. Each test begins from Play's fresh boot with an empty settings file and 3
 * enemies, and Battle taps through the garage and the level panel into the fight. Player and
 * Enemies pick tanks by team number, and Heading gives a transform's compass angle in degrees, 0
 * along +z and growing towards +x.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class BattleTests : Play
{
    /// <summary>
    /// Reads the emission flag of the first particle system under the tank; the tests take it as
    /// the sign that the tank's dust is on.
    /// </summary>
    static bool Dust(TankController tc) => tc.GetComponentInChildren<ParticleSystem>().enableEmission;

    [Fact]
    public void The_tank_drives_and_turns_over_the_ground_but_not_up_the_steep_ramp()
    {
        Battle();
        TankController tank = Player;
        Do("axis Vertical 1", "run 2");
        // Two seconds at full throttle are expected to carry the tank 9 to 11 units along z,
        // roughly 5 a second, with its height still 0 to two decimals on the flat ground.
        Assert.InRange(tank.transform.position.z, 9, 11);
        Assert.Equal(0, tank.transform.position.y, 2);
        Assert.True(Dust(tank));
        Do("axis Vertical 0", "axis Horizontal 1", "run 1");
        // One second of full right turn is expected to swing the heading 5 to 15 degrees towards
        // +x.
        Assert.InRange(Heading(tank.transform), 5, 15);
        Do("axis Horizontal 0", "run 0.1");
        // With both axes released, the dust is expected to stop within 0.1 s.
        Assert.False(Dust(tank));
        Do("axis Vertical -1", "run 10");
        // Ten seconds in reverse are expected to end between z -15 and -20 with y still 0, so the
        // tank halts at the foot of the steep ramp rather than climbing it.
        Assert.InRange(tank.transform.position.z, -20, -15);
        Assert.Equal(0, tank.transform.position.y, 2);
    }

    [Fact]
    public void The_turret_and_gun_follow_the_camera_and_the_crosshair_follows_the_gun()
    {
        Battle();
        Do("axis Mouse X 1", "run 0.5", "axis Mouse X 0", "run 4");
        // Half a second of mouse X at 1, then 4 s to settle, are expected to leave the gun at a
        // heading of 22 to 28 degrees.
        Assert.InRange(Heading(Player.GetComponentInChildren<GunController>().transform), 22, 28);
        Transform pricel = Object.FindObjectOfType<PricelController>().transform;
        // The range 600 to 680 brackets 640, the centre of the 1280-pixel-wide screen, around
        // which the crosshair is expected to sit.
        Assert.InRange(pricel.position.x, 600, 680);
    }

    [Fact]
    public void A_loaded_gun_fires_a_shell_that_destroys_the_enemy_ahead_then_reloads_for_10_s()
    {
        Battle();
        GunController gun = Player.GetComponentInChildren<GunController>();
        Image pricel = Object.FindObjectOfType<PricelController>().GetComponent<Image>();
        Do("tap FireBtn");
        SnariadLife shell = Object.FindObjectOfType<SnariadLife>();
        // The first tap fires at once: the shell appears 10 units from the gun, to three decimals.
        Assert.Equal(10, Vector3.Distance(shell.transform.position, gun.transform.position), 3);
        Do("tap FireBtn", "run 0.02");
        // A second tap 0.02 s later makes no new shell, because the gun is expected to be
        // reloading.
        Assert.Single(Object.FindObjectsOfType<SnariadLife>());
        bool lit = false, dark = false;
        for (int i = 0; i < 25; i++)
        {
            Do("run 0.02");
            lit |= pricel.enabled;
            dark |= !pricel.enabled;
        }
        // Over 25 frames of 0.02 s, the crosshair image must be seen both shown and hidden at
        // least once, so it blinks while the gun reloads.
        Assert.True(lit && dark);
        TankController hit = Enemies.Single(t => !t.enabled);
        // Exactly one enemy is expected to be disabled, the one standing at x 0, straight ahead of
        // the player.
        Assert.Equal(0, hit.transform.position.x, 1);
        Assert.Contains("burning", Out("show"));
        // Waits at most 500 frames, 10 s, for the loaded shell to come back before timing the next
        // reload.
        for (int i = 0; i < 500 && gun.patron == null; i++) Do("run 0.02");
        Do("tap FireBtn", "run 9.8");
        Assert.Null(gun.patron);
        Do("run 0.4");
        // Empty at 9.8 s and loaded again by 10.2 s: the reload is expected to take about 10 s.
        Assert.NotNull(gun.patron);
    }

    [Fact]
    public void Enemies_left_alone_destroy_the_player_who_pays_the_penalty()
    {
        Battle();
        for (int i = 0; i < 300 && Player.enabled; i++) Do("run 1");
        Assert.False(Player.enabled);
        // With 3 enemies the penalty is $300, so the balance read as 0 from the empty settings
        // file falls to -300 and is saved.
        Assert.Contains("LosePanelTitle: Defeat\nLosePanelBalance: $-300", Out("run 0.02", "show"));
        Assert.Equal(-300, PlayerPrefs.GetInt("balanse"));
    }

    [Fact]
    public void Destroying_the_last_enemy_wins_the_bonus_which_the_menu_and_a_restart_keep()
    {
        // Two taps on Down take the enemy count from 3 to 1, whose bonus is $200.
        Battle("tap Down", "tap Down");
        Do("tap FireBtn", "run 1");
        Assert.Contains("WinPanelTitle: Victory\nWinPanelBalance: $200", Out("show"));
        Assert.Contains("Balance: $200", Out("tap ToMenu", "run 0.1", "show"));
        // Booting again rebuilds the game from the saved settings, so the bonus is expected to
        // survive the restart.
        Start.Boot();
        Assert.Contains("Balance: $200", Out("show"));
    }

    [Fact]
    public void A_shell_spares_its_own_team_and_its_owner_and_destroys_any_other_tank_once()
    {
        Battle();
        TankController tank = Player;
        // A team 0 shell is the player's own, so the tank stays enabled.
        Assert.True(Fire(tank, 0, 0).enabled);
        // A team 1 shell whose owner id is the tank's own root leaves the tank alive as well.
        Assert.True(Fire(tank, 1, tank.transform.root.GetInstanceID()).enabled);
        Assert.False(Fire(tank, 1, 0).enabled);
        Fire(tank, 1, 0);
        // The fourth shell strikes a tank that is already destroyed, and a balance of -300 shows
        // the penalty was charged only once.
        Assert.Equal(-300, GarageScript.balance);
    }

    static TankController Fire(TankController target, int cmd, int owner)
    {
        // Places a copy of the tank's shell prefab 1 unit up and 8 behind on z, unrotated, so it
        // faces +z towards the tank.
        var shell = (Transform)Object.Instantiate(target.patron, target.transform.position + new Vector3(0, 1, -8), Quaternion.identity);
        shell.GetComponent<SnariadLife>().cmd = cmd;
        shell.GetComponent<SnariadLife>().parentID = owner;
        Do("run 0.1");
        // Whatever it hits, the shell is expected to be destroyed within 0.1 s.
        Assert.False(shell);
        return target;
    }

    [Fact]
    public void A_flipped_tank_is_destroyed()
    {
        Battle();
        // A half turn about the forward axis leaves the tank upside down.
        Player.transform.rotation = Quaternion.AngleAxis(180, Vector3.forward);
        Do("run 0.1");
        Assert.False(Player.enabled);
    }

    [Fact]
    public void A_tank_with_no_ground_under_it_or_on_a_steep_slope_is_held_still()
    {
        Battle();
        TankController tank = Player;
        Do("axis Vertical 1", "run 0.5");
        tank.transform.position = new Vector3(600, 0, 0);
        Do("run 1");
        // Vertical is still held at 1 from before, yet at x 600 the tank is expected not to move
        // by even a thousandth of a unit.
        Assert.Equal(0, Vector3.Distance(tank.transform.position, new Vector3(600, 0, 0)), 3);
        tank.transform.position = new Vector3(0, 2.2f, -21);
        Do("axis Vertical -1", "run 1");
        // Set on the ramp near z -21 and reversing for a second, the tank is expected to keep its
        // height between 1.8 and 2.2.
        Assert.InRange(tank.transform.position.y, 1.8, 2.2);
    }
}
