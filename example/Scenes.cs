// The scenes, built in code as Unity's scene files and Inspector would set them.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The logo starts at alpha 0, while Loading keeps Image's default opaque colour.
    /// </summary>
    public static void BuildPreload()
    {
        PreloadSceneManager manager = new GameObject("PreloadSceneManager").AddComponent<PreloadSceneManager>();
        manager.LogoImage = new GameObject("Logo").AddComponent<Image>();
        manager.LogoImage.color = new Color(1, 1, 1, 0);
        manager.LoadingImage = new GameObject("Loading").AddComponent<Image>();
    }

    public static void BuildMenu()
    {
        UIMenuSceneManager menu = new GameObject("Menu").AddComponent<UIMenuSceneManager>();
        // SetField finds fields by name through reflection, so these strings must match the
        // script's field names exactly.
        Engine.SetField(menu, "StartGameButton", new GameObject("StartGameButton").AddComponent<Button>());
        Engine.SetField(menu, "AchivementsButton", new GameObject("AchivementsButton").AddComponent<Button>());
    }

    /// <summary>
    /// The level: the player in the middle, the crates above and left of its gun, three parts to
    /// the right, the hazard overhead and the enemy out of sight to the left.
    /// </summary>
    public static void BuildGame()
    {
        GameObject player = Place("Player", 0, 0);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<CircleCollider2D>();
        player.AddComponent<Animator>();
        player.AddComponent<PlayerController>();
        WeaponSystem playerWeapons = player.AddComponent<WeaponSystem>();
        // This one prefab is shared by the player's gun and the enemy's gun, so the enemy also
        // fires UpBullet clones.
        GravityGunBullet upBullet = Bullet(GravityState.Up);
        // The bullets are listed as up, down, normal. The tests expect Mouse0, Mouse1 and Mouse2
        // to fire them in that order.
        Engine.SetField(playerWeapons, "Weapons", new WeaponEntity[] { Gun("PlayerGun", player, upBullet, Bullet(GravityState.Down), Bullet(GravityState.Normal)) });
        Engine.SetField(playerWeapons, "KeyDownShoot", true);

        // The camera sits 10 units back on z; every other object stays at z 0.
        GameObject camera = Place("Main Camera", 0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraFollow>().TargetTransform = player.transform;

        // 3 matches the three parts placed below, and the tests expect the label to count out of
        // 3.
        Engine.SetField(Place("GameManager", 0, 0).AddComponent<GameManager>(), "MaxPickUpObjects", 3);

        GameObject ui = Place("UI", 0, 0);
        UIGameManager uiManager = ui.AddComponent<UIGameManager>();
        uiManager.PickUpPartsCountLeble = ui.AddComponent<Text>();
        UIFinishGameWindow window = Place("FinishGameWindow", 0, 0).AddComponent<UIFinishGameWindow>();
        // The window is deactivated after its components are added. Find cannot see it, and its
        // scripts neither wake nor run until it is activated.
        window.gameObject.SetActive(false);
        Engine.SetField(window, "RestartButton", Place("RestartButton", 0, 0).AddComponent<Button>());
        Engine.SetField(window, "MoreGamesButton", Place("MoreGamesButton", 0, 0).AddComponent<Button>());
        Engine.SetField(uiManager, "FinishGameWindow", window);

        // With the player's gun at (-1, 1), Crate1 at (-1, 2.5) is 1.5 straight above it, and
        // Crate2 at (-2.5, 1) is 1.5 straight to its left.
        foreach (GameObject crate in new[] { Place("Crate1", -1, 2.5f), Place("Crate2", -2.5f, 1) })
        {
            crate.AddComponent<GravityReactiveObject>();
            crate.AddComponent<Rigidbody2D>();
            crate.AddComponent<CircleCollider2D>();
        }
        // The parts lie on the player's row at x 2, 3 and 4. With both radii at 0.5, the player
        // touches Part1 once its x passes 1.
        Trigger(Place("Part1", 2, 0)).AddComponent<PickUpObject>();
        Trigger(Place("Part2", 3, 0)).AddComponent<PickUpObject>();
        Trigger(Place("Part3", 4, 0)).AddComponent<PickUpObject>();
        // The hazard is 4 straight above the player's start, so it is touched once the player's y
        // passes 3.
        Trigger(Place("Hazard", 0, 4)).AddComponent<LoseGameObject>();

        GameObject enemy = Place("Enemy", -6, 0);
        Engine.SetField(enemy.AddComponent<EnemyController>(), "FlippedRight", true);
        Engine.SetField(enemy.AddComponent<WeaponSystem>(), "Weapons", new WeaponEntity[] { Gun("EnemyGun", enemy, upBullet) });
    }

    private static GameObject Place(string name, float x, float y, float z = 0)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, z);
        return gameObject;
    }

    private static GameObject Trigger(GameObject gameObject)
    {
        // The radius stays at the default 0.5. Engine's step only reports overlaps where at least
        // one collider is a trigger.
        gameObject.AddComponent<CircleCollider2D>().isTrigger = true;
        return gameObject;
    }

    /// <summary>
    /// A gun that floats beside its owner and fires from its own position.
    /// </summary>
    private static GravityGun Gun(string name, GameObject owner, params GravityGunBullet[] bullets)
    {
        // The offset is taken from the owner's position at build time, giving (-1, 1) for the
        // player at the origin and (-7, 1) for the enemy at (-6, 0).
        GravityGun gun = Place(name, owner.transform.position.x - 1, owner.transform.position.y + 1).AddComponent<GravityGun>();
        Engine.SetField(gun, "CanFollow", true);
        Engine.SetField(gun, "FollowTarget", owner.transform);
        // The gun's own transform is the spawn point, so shots start at the gun's position.
        Engine.SetField(gun, "BulletsSpawnPoint", gun.transform);
        Engine.SetField(gun, "Bullets", bullets);
        return gun;
    }

    private static GravityGunBullet Bullet(GravityState state)
    {
        // Prefab takes the template out of the scene list, so it is never stepped, found or hit.
        // The tests find its copies under this name followed by (Clone).
        GameObject bullet = Engine.Prefab(Trigger(new GameObject(state + "Bullet")));
        bullet.AddComponent<Rigidbody2D>();
        // Bullets use radius 0.2 instead of the default 0.5, so their overlaps need closer
        // contact.
        bullet.GetComponent<CircleCollider2D>().radius = 0.2f;
        GravityGunBullet script = bullet.AddComponent<GravityGunBullet>();
        Engine.SetField(script, "BulletGravityState", state);
        return script;
    }
}
