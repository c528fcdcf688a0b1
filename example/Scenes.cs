using System.Linq;
using System.Reflection;
using UnityEngine;

// The game's three scenes, built from the real scripts as the editor would have set them up.
// Every camera stands over the origin, so a screen point (x, y) is over the world point (x, z).
public static class Scenes {

    public static void Register()
    {
        Engine.scenes["Menu"] = Menu;
        Engine.scenes["MainScene"] = MainScene;
        Engine.scenes["ExitScene"] = () => new GameObject().AddComponent<Exit>();
    }

    static void Menu()
    {
        View();
        Solid(0, 0).AddComponent<PlayGame>();
        Solid(4, 0).AddComponent<QuitGame>();
    }

    static void MainScene()
    {
        Camera view = View();

        // Prefabs are kept out of the scene.
        GameObject effect = new GameObject();
        effect.AddComponent<Projectile>();
        GameObject enemy = Solid(0, 0);
        Serialize(enemy.AddComponent<Enemy>(), "enemySpeed", 0.05f);
        Engine.objects.Remove(effect);
        Engine.objects.Remove(enemy);

        GameObject spawner = new GameObject { tag = "EnemySpawnManager" };
        EnemySpawnManager spawn = spawner.AddComponent<EnemySpawnManager>();
        spawn.enemyGameObject = new[] { enemy };
        spawn.enemyParent = spawner;
        spawn.muzzle = new[] { Point(-8, 8), Point(8, 8) };

        GameObject player = Solid(0, 0);
        player.tag = "Player";
        player.AddComponent<Movement>().speed = 5;
        player.AddComponent<CollectMe>().changeSpeed = 1;
        Player shooter = player.AddComponent<Player>();
        shooter.shootEffect = new[] { effect };
        shooter.shootPoint = player.transform;
        shooter.playerModel = Point(0, 0).gameObject;
        shooter.playerModel.transform.parent = player.transform;
        shooter.playerAnimator = player.AddComponent<Animator>();
        shooter.mainCamera = view;
        Basin basin = player.AddComponent<Basin>();
        basin.x1 = -1;
        basin.x2 = 1;
        basin.z1 = 6;
        player.AddComponent<LoseGame>();

        Solid(0, 2.5f).tag = "Collectable";

        GameObject sign = Point(2, 6).gameObject;
        InteractiveObject info = sign.AddComponent<InteractiveObject>();
        info.textMessage = sign.AddComponent<TextMesh>();
        info.text = "Wash your hands";

        GameObject fader = new GameObject();
        fader.AddComponent<Renderer>();
        FadeScript fade = fader.AddComponent<FadeScript>();
        Serialize(fade, "fadeAmount", 0.05f);
        fade.fadeOut = true;
    }

    static Camera View()
    {
        Transform view = Point(0, 0);
        view.position = new Vector3(0, 10, 0);
        return view.gameObject.AddComponent<Camera>();
    }

    // An empty object at (x, 0, z).
    public static Transform Point(float x, float z)
    {
        Transform point = new GameObject().transform;
        point.position = new Vector3(x, 0, z);
        return point;
    }

    // An object at (x, 0, z) with a collider.
    public static GameObject Solid(float x, float z)
    {
        GameObject solid = Point(x, z).gameObject;
        solid.AddComponent<Collider>();
        return solid;
    }

    // Sets a private [SerializeField] field, as the engine's serializer does.
    static void Serialize(object script, string field, object value)
    {
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }

    // The first script of type T in the scene, or null.
    public static T Find<T>() => Engine.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    public static void ClickOn(Vector3 position) => Engine.Click(new Vector3(position.x, position.z, 0));

    public static void Hold(float seconds, params KeyCode[] keys)
    {
        Input.held.UnionWith(keys);
        Engine.Run(seconds);
        Input.held.Clear();
    }
}
