// The host's part on the Unity stand-in: builds in code what the menu and level scenes would hold,
// then plays the player's actions given as arguments.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Button objects by name, so that Play can press one by activating it.
    /// </summary>
    private static readonly Dictionary<string, GameObject> buttons = new Dictionary<string, GameObject>();

    public static void Main(string[] args)
    {
        // This is set before anything loads. SceneManager.LoadScene destroys every object and then
        // calls BuildScene with the scene's name, so without it a level button would leave an
        // empty scene.
        Engine.BuildScene = BuildLevel;
        BuildMenu();
        foreach (var action in args)
        {
            Play(action);
            var manager = UnityEngine.Object.FindObjectsOfType<GameManager>();
            // The + joins bind tighter than ?:, so the WIN and LOSS marks are only added in the
            // GameManager branch. With no live GameManager, as in the menu, only the action is
            // printed; in a level the action is followed by its money, wave and health texts.
            Console.WriteLine(manager.Length == 0 ? action : string.Join(" | ", action, manager[0].moneyText.text,
                manager[0].waveText.text, manager[0].healthText.text) +
                (manager[0].WinPanel.activeSelf ? " | WIN" : "") + (manager[0].LoosePanel.activeSelf ? " | LOSS" : ""));
            if (Engine.QuitCalled)
            {
                break;
            }
        }
    }

    /// <summary>
    /// A button's name presses it, a spot's name clicks it, each taking a frame; a number plays
    /// that many seconds in frames of 0.02 s.
    /// </summary>
    public static void Play(string action)
    {
        // Numbers are tried first and read with the invariant culture, so "0.5" means half a
        // second in any locale, and a button whose name parsed as a number could never be pressed.
        if (float.TryParse(action, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            // Rounding rather than truncating keeps a quotient such as 2.9 / 0.02, which float
            // arithmetic may leave just off 145, at 145 frames. "5.5" gives 275 frames, and zero
            // or a negative number plays none.
            for (int frame = 0; frame < Math.Round(seconds / 0.02f); frame++)
            {
                Engine.Frame(0.02f);
            }
            return;
        }
        if (buttons.TryGetValue(action, out var button))
        {
            // Pressing only activates the button's object; the following Frame sends its component
            // Start for the first time. Pressing the same object again sends no new Start, since
            // the engine has marked it started.
            button.SetActive(true);
        }
        else if (GameObject.Find(action) is GameObject spot)
        {
            Engine.Click(spot);
        }
        Engine.Frame(0.02f);
    }

    public static void BuildMenu()
    {
        Button<Level1>("Level1");
        Button<Level2>("Level2");
        Button<Level3>("Level3");
        Button<ExitButton>("Exit");
    }

    /// <summary>
    /// One layout serves all three levels: a path from the spawn point to the target, four build
    /// spots beside it, and the three tower choices.
    /// </summary>
    public static void BuildLevel(string scene)
    {
        Console.WriteLine("Loaded " + scene);
        // LoadScene has already destroyed the menu objects these entries point at; keeping them
        // would let "Level1" reactivate a destroyed object.
        buttons.Clear();
        var target = new GameObject("Target").AddComponent<Target>();
        target.health = 20;
        var path = new GameObject("WaypointsContainer").transform;
        // SetParent appends, so the walk order is the child order: (0,0), (10,0), (10,6), (20,6),
        // 26 units in all. The target sits on the last point and enemies spawn at the first.
        foreach (var point in new[] { new Vector3(0, 0), new Vector3(10, 0), new Vector3(10, 6), new Vector3(20, 6) })
        {
            var waypoint = new GameObject("Waypoint").transform;
            waypoint.position = point;
            waypoint.SetParent(path);
        }
        target.transform.position = path.GetChild(3).position;

        // Copies of this inactive prefab carry the "Enemy" tag and a Collider2D, which lets
        // CompareTag and Physics2D.OverlapCircleAll find them.
        var enemy = Inactive("Enemy");
        enemy.tag = "Enemy";
        enemy.AddComponent<Enemy>();
        enemy.AddComponent<Collider2D>();
        var spawner = new GameObject("WaveSpawner").AddComponent<WaveSpawner>();
        spawner.enemyPrefab = new[] { enemy };
        spawner.spawnPoint = path.GetChild(0);
        spawner.enemyCount = 5;

        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.target = target;
        manager.waveCounter = spawner;
        manager.moneyText = new GameObject("MoneyText").AddComponent<Text>();
        manager.waveText = new GameObject("WaveText").AddComponent<Text>();
        manager.healthText = new GameObject("HealthText").AddComponent<Text>();
        manager.WinPanel = Inactive("WinPanel");
        manager.LoosePanel = Inactive("LoosePanel");
        manager.money = 100;

        var basic = Button<BasicPrefab>("Basic");
        basic.newTowerPrefab = Tower("BasicTower", 4f, 5);
        basic.newTowerCost = 50;
        var longRange = Button<LongRangePrefab>("LongRange");
        longRange.newTowerPrefab = Tower("LongRangeTower", 8f, 5);
        longRange.newTowerCost = 75;
        var highDamage = Button<HighDamagePrefab>("HighDamage");
        highDamage.newTowerPrefab = Tower("HighDamageTower", 4f, 10);
        highDamage.newTowerCost = 100;

        // Every spot starts with the Basic tower and its cost until a choice button is pressed.
        var spots = new[] { new Vector3(5, 2), new Vector3(12, 3), new Vector3(15, 8), new Vector3(8, -2) };
        for (int i = 0; i < spots.Length; i++)
        {
            var spot = new GameObject("Spot" + (i + 1));
            spot.transform.position = spots[i];
            spot.AddComponent<Collider2D>();
            var place = spot.AddComponent<PlaceTower>();
            place.gameManager = manager;
            place.towerPrefab = basic.newTowerPrefab;
            place.towerCost = basic.newTowerCost;
        }
    }

    /// <summary>
    /// The tower holds the range and the projectile prefab, and the projectile holds the damage.
    /// </summary>
    private static GameObject Tower(string name, float attackRange, int damage)
    {
        var projectile = Inactive(name + "Projectile");
        projectile.AddComponent<TowerProjectile>().damage = damage;
        var tower = Inactive(name).AddComponent<FightTower>();
        tower.attackRange = attackRange;
        tower.projectilePrefab = projectile;
        return tower.gameObject;
    }

    private static T Button<T>(string name) where T : Component, new()
    {
        buttons[name] = Inactive(name);
        return buttons[name].AddComponent<T>();
    }

    // Prefabs, panels and buttons wait inactive, so nothing in them runs until they are copied or shown.
    private static GameObject Inactive(string name)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }
}
