/*
 * Walks the menu scenes through Play's typed commands: the garage's tank carousel, buying a tank
 * against the saved balance, the floor on the balance, and the level panel's enemy count with its
 * bonus and penalty. Each test starts from an empty settings file, so the balance begins at 0 and
 * only tank 0 is owned. Later boots reread what earlier steps saved, which lets the tests check
 * what persists.
 */
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : Play
{
    [Fact]
    public void Garage_browses_the_tanks_round_and_turns_the_stand()
    {
        // The garage opens on tank 0, which is owned, so it offers GarageOk.
        Assert.Contains("buttons: GarageOk, Next, Before", Out("show"));
        // Tank 1 costs $1000 and is not owned, so BayTank takes the place of GarageOk.
        Assert.Contains("TankPrice: $1000\nbuttons: BayTank, Next, Before\nstand: tank 1", Out("tap Next", "show"));
        // Two taps back from tank 1 pass tank 0 and wrap round to tank 2, at $2000.
        Assert.Contains("TankPrice: $2000\nbuttons: BayTank, Next, Before\nstand: tank 2", Out("tap Before", "tap Before", "show"));
        // Next from tank 2 wraps to tank 0, whose price is blank.
        Assert.Contains("TankPrice: \nbuttons: GarageOk, Next, Before\nstand: tank 0", Out("tap Next", "show"));
        Transform stand = Object.FindObjectOfType<GarageScript>().transform;
        float before = Heading(stand);
        Do("run 1");
        // The stand is expected to turn 30 degrees in one second.
        Assert.Equal(30, Heading(stand) - before, 1);
    }

    [Fact]
    public void A_tank_is_bought_when_the_balance_covers_its_price()
    {
        PlayerPrefs.SetInt("balanse", 1500);
        Start.Boot();
        // A balance of 1500 less tank 1's price of 1000 leaves $500, and tank 1 is now owned.
        Assert.Contains("Balance: $500\nTankPrice: \nbuttons: GarageOk", Out("tap Next", "tap BayTank", "run 0.02", "show"));
        Assert.Equal(500, PlayerPrefs.GetInt("balanse"));
        Assert.Equal(1, PlayerPrefs.GetInt("tank_1"));
        Assert.Contains("Balance: $500\nTankPrice: $2000\nbuttons: BayTank", Out("tap Next", "tap BayTank", "run 0.02", "show"));
        // Tank 2 costs $2000, more than the $500 left, so it is not bought.
        Assert.Equal(0, PlayerPrefs.GetInt("tank_2"));
    }

    [Fact]
    public void A_saved_balance_below_minus_1000_is_raised_to_it()
    {
        PlayerPrefs.SetInt("balanse", -5000);
        Start.Boot();
        // A saved -5000 is expected to show as -1000.
        Assert.Contains("Balance: $-1000", Out("run 0.02", "show"));
    }

    [Fact]
    public void The_level_panel_sets_the_enemies_and_shows_bonus_and_penalty()
    {
        // 3 enemies give a $600 bonus and a $300 penalty, $200 and $100 for each enemy.
        Assert.Contains("EnemyCount: 3\nBonus: $600\nPenalty: $300\nbuttons: Up, Down, Start, Back", Out("tap GarageOk", "run 0.02", "show"));
        // Raising the count to 4 gives $800 and $400 by the same rule.
        Assert.Contains("EnemyCount: 4\nBonus: $800\nPenalty: $400", Out("tap Up", "run 0.02", "show"));
        Assert.Contains("buttons: GarageOk, Next, Before", Out("tap Back", "show"));
    }

    [Fact]
    public void The_enemy_count_stays_within_1_to_8()
    {
        Do("tap GarageOk");
        for (int i = 0; i < 10; i++) Do("tap Up");
        // Ten taps up from 3 stop at 8, giving $1600 and $800.
        Assert.Contains("EnemyCount: 8\nBonus: $1600\nPenalty: $800", Out("run 0.02", "show"));
        for (int i = 0; i < 10; i++) Do("tap Down");
        // Ten taps down stop at 1, giving $200 and $100.
        Assert.Contains("EnemyCount: 1\nBonus: $200\nPenalty: $100", Out("run 0.02", "show"));
    }

    [Fact]
    public void The_start_button_loads_the_battle_with_the_picked_tank_and_enemies()
    {
        PlayerPrefs.SetInt("tank_1", 1);
        Start.Boot();
        Do("tap Next");
        Battle("tap Down");
        // With tank 1 marked as owned, Next selects it, and the battle spawns a copy of Tank1.
        Assert.Equal("Tank1(Clone)", Player.gameObject.name);
        TankController[] enemies = Enemies;
        Assert.Equal(2, enemies.Length);
        // One tap down leaves 2 enemies, expected 20 units apart along x.
        Assert.Equal(20, Math.Abs(enemies[0].transform.position.x - enemies[1].transform.position.x), 3);
    }
}
