/*
 * Drives the game from outside, as Program does. Level loads Level1 through SceneManager.LoadScene
 * with Program.BuildLevel as builder and returns its GameManager, and Spawn copies the enemy
 * prefab to a point. Each test then steps time and input with Program.Play or Engine calls and
 * checks positions, counts, money and HUD text. Time steps are strings of seconds played in 0.02 s
 * frames, so their running sums give the moments checked. Engine.QuitCalled and Program's button
 * table also persist across tests.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The stand-in's scene is static, so all tests sit in this one class and run one after another,
// each from a freshly loaded level.
public class GameTests
{
    private static GameManager Level()
    {
        // Set each time, because MenuLoadsEachLevelAndExitQuits replaces the builder with a
        // recorder.
        Engine.BuildScene = Program.BuildLevel;
        SceneManager.LoadScene("Level1");
        return GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    private static Enemy Spawn(GameManager manager, float x, float y)
    {
        var prefab = manager.waveCounter.enemyPrefab[0];
        return Object.Instantiate(prefab, new Vector3(x, y), Quaternion.identity).GetComponent<Enemy>();
    }

    [Fact]
    public void MenuLoadsEachLevelAndExitQuits()
    {
        string loaded = null;
        foreach (var level in new[] { "Level1", "Level2", "Level3" })
        {
            // Loading "Menu" also records "Menu", so the assertion shows that the level button,
            // not the menu load, gave the name.
            Engine.BuildScene = name => loaded = name;
            SceneManager.LoadScene("Menu");
            Program.BuildMenu();
            Program.Play(level);
            Assert.Equal(level, loaded);
        }
        // The last level press ran LoadScene, which destroyed the menu, so Exit must be built
        // again.
        Program.BuildMenu();
        Assert.False(Engine.QuitCalled);
        Program.Play("Exit");
        Assert.True(Engine.QuitCalled);
    }

    [Fact]
    public void ChoiceButtonsSetTheirTowerAndCostOnEverySpot()
    {
        Level();
        foreach (var (button, cost) in new[] { ("LongRange", 75), ("HighDamage", 100), ("Basic", 50) })
        {
            Program.Play(button);
            var spots = Object.FindObjectsOfType<PlaceTower>();
            Assert.Equal(4, spots.Length);
            Assert.All(spots, spot => Assert.Equal((button + "Tower", cost), (spot.towerPrefab.name, spot.towerCost)));
        }
    }

    [Fact]
    public void ClickBuildsOnlyWhenMoneyCoversTheCost()
    {
        var manager = Level();
        var spot = GameObject.Find("Spot1");
        Engine.Click(spot);
        var tower = Assert.Single(Object.FindObjectsOfType<FightTower>());
        Assert.Equal(spot.transform.position, tower.transform.position);
        Assert.Equal(50, manager.money);
        Assert.Null(GameObject.Find("Spot1"));

        // This is one less than the Basic cost of 50, so nothing is built and the money stays.
        manager.money = 49;
        Engine.Click(GameObject.Find("Spot2"));
        Assert.Single(Object.FindObjectsOfType<FightTower>());
        Assert.Equal(49, manager.money);
        Assert.NotNull(GameObject.Find("Spot2"));
    }

    [Fact]
    public void WavesStartAfterThreeSecondsAndGrowByThree()
    {
        var spawner = Level().waveCounter;
        // Enemies that stand still stay on the field, so each one spawned is counted.
        spawner.enemyPrefab[0].GetComponent<Enemy>().speed = 0f;
        var seen = new List<(int wave, int enemies)>();
        // Summed, the checks fall at 2.9, 3.1, 3.85, 6.85, 13.35, 14.1 and 20.1 s. Nothing spawns
        // before 3 s, the first wave's 5 enemies (enemyCount) are out by 6.85 s, and a second wave
        // of 8, three more, brings the total to 13 by 20.1 s.
        foreach (var seconds in new[] { "2.9", "0.2", "0.75", "3", "6.5", "0.75", "6" })
        {
            Program.Play(seconds);
            seen.Add((spawner.waveNumber, Object.FindObjectsOfType<Enemy>().Length));
        }
        Assert.Equal(new[] { (0, 0), (1, 1), (1, 2), (1, 5), (2, 6), (2, 7), (2, 13) }, seen);
    }

    [Fact]
    public void EnemyWalksTheWaypointsInOrderThenHurtsTheTargetOnce()
    {
        var manager = Level();
        manager.waveCounter.gameObject.SetActive(false);
        manager.waveCounter.enemyPrefab[0].GetComponent<Enemy>().damage = 3;
        var enemy = Spawn(manager, 0, 0);
        // At (10,1) after 5.5 s the enemy has covered 11 units, 2 a second. By 15.5 s it has
        // passed all 26 units, and the target took one hit: 20 - 3 = 17.
        Program.Play("5.5");
        Assert.Equal(10f, enemy.transform.position.x, 0.1f);
        Assert.Equal(1f, enemy.transform.position.y, 0.1f);
        Assert.Equal(20, manager.target.health);
        Program.Play("10");
        Assert.True(enemy == null);
        Assert.Equal(17, manager.target.health);
    }

    [Fact]
    public void TowerShootsInRangeOncePerIntervalAndAKillPays()
    {
        var manager = Level();
        manager.waveCounter.gameObject.SetActive(false);
        manager.waveCounter.enemyPrefab[0].GetComponent<Enemy>().speed = 0f;
        Program.Play("1");
        Program.Play("Spot1");
        // (5,-2.5) is 4.5 units from the tower at (5,2), past the Basic range of 4.
        var far = Spawn(manager, 5, -2.5f);
        Program.Play("2");
        Assert.Equal(10, far.health);

        // At 2 units away, one 5-damage hit by 0.5 s takes health from 10 to 5, no further hit
        // lands by 0.9 s, and the second hit by 1.3 s kills the enemy.
        var near = Spawn(manager, 5, 0);
        Program.Play("0.5");
        Assert.Equal(5, near.health);
        Program.Play("0.4");
        Assert.Equal(5, near.health);
        Program.Play("0.4");
        Assert.True(near == null);
        // Unity destroys at the frame's end, so a second projectile can still hit the same frame.
        near.TakeDamage(5);
        // 100 counts the 50 left after building plus whatever the kill and the late hit paid.
        Assert.Equal(100, manager.money);

        var tower = Object.FindObjectsOfType<FightTower>()[0];
        var projectile = Object.Instantiate(tower.projectilePrefab, new Vector3(5, 2), Quaternion.identity);
        // A projectile whose target is destroyed before it flies must be gone after one frame.
        projectile.GetComponent<TowerProjectile>().SetTarget(far.transform);
        Object.Destroy(far.gameObject);
        Engine.Frame(0.02f);
        Assert.True(projectile == null);
    }

    [Fact]
    public void HudShowsMoneyWaveHealthAndThePanelsAtTheEnd()
    {
        var manager = Level();
        Program.Play("0.02");
        Assert.Equal(("Деньги: 100", "Волна: 0", "Здоровье: 20"), (manager.moneyText.text, manager.waveText.text, manager.healthText.text));

        // Wave 10 with health left shows no panel; wave 11 shows WIN, and health 0 then shows
        // LOSS.
        manager.waveCounter.waveNumber = 10;
        manager.target.health = 1;
        Program.Play("0.02");
        Assert.False(manager.WinPanel.activeSelf || manager.LoosePanel.activeSelf);
        manager.waveCounter.waveNumber = 11;
        Program.Play("0.02");
        Assert.True(manager.WinPanel.activeSelf);
        Assert.False(manager.LoosePanel.activeSelf);
        manager.target.health = 0;
        Program.Play("0.02");
        Assert.True(manager.LoosePanel.activeSelf);
    }

    [Fact]
    public void LoseGameShowsTheGameOverText()
    {
        var target = Level().target;
        // BuildLevel gives the target no gameOverText, so the test supplies an inactive one.
        target.gameOverText = new GameObject("GameOverText").AddComponent<Text>();
        target.gameOverText.gameObject.SetActive(false);
        target.LoseGame();
        Assert.Equal("Game Over! You lost.", target.gameOverText.text);
        Assert.True(target.gameOverText.gameObject.activeSelf);
    }
}
