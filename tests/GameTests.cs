/*
 * Plays the example's scenes on Engine's frames and checks what their scripts do to the scene
 * name, the quit flag, the object list and component fields. The static constructor registers the
 * scenes once. Each test loads a fresh scene through Load and drives it with Step, Run, Hold and
 * ClickOn. Timed rules are checked by running just short of a threshold, then a frame or so past
 * it. Time.time and the other static engine fields carry over between tests.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scenes on the stand-in's frames, clicks and contacts.
public class GameTests {

    static GameTests()
    {
        Scenes.Register();
    }

    static void Load(string scene)
    {
        // Engine.Load leaves quit as it was, so a quit set by an earlier test is cleared here
        // first.
        Engine.quit = false;
        Engine.Load(scene);
    }

    [Fact]
    public void PlayLoadsMainScene()
    {
        Load("Menu");
        Scenes.ClickOn(Scenes.Find<PlayGame>().transform.position);
        Assert.Equal("MainScene", Engine.scene);
    }

    [Fact]
    public void QuitQuitsOnlyWhenClickedOn()
    {
        Load("Menu");
        // The ray goes down at world x 2, z 0, two units from the Play and Quit spheres of radius
        // 0.5 at x 0 and 4, so nothing is hit.
        Scenes.ClickOn(new Vector3(2, 0, 0));
        Assert.False(Engine.quit);
        Scenes.ClickOn(Scenes.Find<QuitGame>().transform.position);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MovementFollowsKeysAlongOwnFacing()
    {
        Load("MainScene");
        // Moved off the path, so walking does not reach it and change the speed.
        GameObject.FindGameObjectWithTag("Collectable").transform.position = new Vector3(50, 0, 50);
        Transform player = GameObject.FindGameObjectWithTag("Player").transform;
        Scenes.Hold(1, KeyCode.W);
        // Speed 5 held for one second of 50 frames gives 5 units along z.
        Assert.Equal("(0.00, 0.00, 5.00)", player.position.ToString());
        // From (0, 0, 5) the target lies 4 right and 3 ahead, 5 units away, so one more second at
        // speed 5 ends exactly on it.
        player.LookAt(Scenes.Point(4, 8));
        Scenes.Hold(1, KeyCode.W);
        Assert.Equal("(4.00, 0.00, 8.00)", player.position.ToString());
        Scenes.Hold(1, KeyCode.A, KeyCode.D);
        Assert.Equal("(4.00, 0.00, 8.00)", player.position.ToString());
    }

    [Fact]
    public void CollectableSlowsAndGoesOtherTagsChangeNothing()
    {
        Load("MainScene");
        Movement move = Scenes.Find<Movement>();
        // An untagged collider on the player's spot is touched in the next step and must change
        // neither the speed nor its presence.
        GameObject other = Scenes.Solid(0, 0);
        Engine.Step();
        Assert.Equal(5, move.speed);
        Assert.Contains(other, Engine.objects);
        // Half a second covers 2.5 units, and contact starts once the centres are within 1 (two
        // radii of 0.5), so the collectable at z 2.5 is reached.
        Scenes.Hold(0.5f, KeyCode.W);
        Assert.Equal(4, move.speed);
        Assert.Null(GameObject.FindGameObjectWithTag("Collectable"));
    }

    [Fact]
    public void ClickShootsOnlyAnEnemyAndOnlyWhenAllowed()
    {
        Load("MainScene");
        Player player = Scenes.Find<Player>();
        Engine.Run(2.1f);
        EnemySpawnManager spawner = Scenes.Find<EnemySpawnManager>();
        Transform enemy = spawner.Enemies[0];
        // A click on a non-enemy and a click with canShoot off are both checked by the asserts
        // below: no attack state and no projectile.
        Scenes.ClickOn(GameObject.FindGameObjectWithTag("Collectable").transform.position);
        player.canShoot = false;
        Scenes.ClickOn(enemy.position);
        Assert.Null(player.playerAnimator.state);
        Assert.DoesNotContain(Engine.objects, o => o.GetComponent<Projectile>() != null);
        player.canShoot = true;
        Scenes.ClickOn(enemy.position);
        Assert.Equal("attack", player.playerAnimator.state);
        GameObject shot = Assert.Single(Engine.objects, o => o.GetComponent<Projectile>() != null);
        // Compared as text, so the two-decimal rounding of ToString hides float noise.
        Assert.Equal(player.shootPoint.position.ToString(), shot.transform.position.ToString());
        Engine.Run(0.6f);
        Assert.DoesNotContain(enemy, spawner.Enemies);
    }

    [Fact]
    public void EnemyChasesPlayerAndGoesAfterBeingShot()
    {
        Load("MainScene");
        Engine.Run(2.1f);
        EnemySpawnManager spawner = Scenes.Find<EnemySpawnManager>();
        Transform enemy = spawner.Enemies[0];
        float before = Vector3.Dot(enemy.position, enemy.position);
        Engine.Run(0.5f);
        Assert.True(Vector3.Dot(enemy.position, enemy.position) < before);
        enemy.GetComponent<Enemy>().ShootEnemy();
        // Removal must fall between 0.4 and 0.6 seconds after the shot.
        Engine.Run(0.4f);
        Assert.Contains(enemy.gameObject, Engine.objects);
        Engine.Run(0.2f);
        Assert.DoesNotContain(enemy.gameObject, Engine.objects);
        Assert.DoesNotContain(enemy, spawner.Enemies);
    }

    [Fact]
    public void SignShowsItsText()
    {
        Load("MainScene");
        Engine.Step();
        InteractiveObject sign = Scenes.Find<InteractiveObject>();
        Assert.Equal(sign.text, sign.textMessage.text);
    }

    [Fact]
    public void ShootEffectLastsDestroyProjectileTime()
    {
        Load("MainScene");
        GameObject shot = Object.Instantiate(Scenes.Find<Player>().shootEffect[0], new Vector3(), new Quaternion()) as GameObject;
        // Instantiate adds the copy to the scene, unlike the prefab; 4.9 then 5.1 seconds bracket
        // a five-second life.
        Engine.Run(4.9f);
        Assert.Contains(shot, Engine.objects);
        Engine.Run(0.2f);
        Assert.DoesNotContain(shot, Engine.objects);
    }

    [Fact]
    public void RoundEndsInExitSceneAfterTimeToPlay()
    {
        Load("MainScene");
        Engine.Run(59.9f);
        Assert.Equal("MainScene", Engine.scene);
        Engine.Run(0.2f);
        Assert.Equal("ExitScene", Engine.scene);
    }

    [Fact]
    public void ExitQuitsAfterTimeToPlay()
    {
        Load("ExitScene");
        // The exit scene is expected to quit between 6.9 and 7.1 seconds.
        Engine.Run(6.9f);
        Assert.False(Engine.quit);
        Engine.Run(0.2f);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void BasinHidesEnemiesUntilAnimOver()
    {
        Load("MainScene");
        Basin basin = Scenes.Find<Basin>();
        Engine.Run(2.1f);
        GameObject enemy = Scenes.Find<EnemySpawnManager>().Enemies[0].gameObject;
        // At x equal to x1 the enemy stays active; at x 0, within -1 to 1 and at z 10, it is
        // hidden.
        basin.transform.position = new Vector3(basin.x1, 0, 10);
        Engine.Step();
        Assert.True(enemy.activeSelf);
        basin.transform.position = new Vector3(0, 0, 10);
        Engine.Step();
        Assert.False(enemy.activeSelf);
        basin.animOver = true;
        Engine.Step();
        Assert.True(enemy.activeSelf);
        Assert.False(basin.timer || basin.animOver);
    }

    [Fact]
    public void FadeOutThenInReachesItsEnds()
    {
        Load("MainScene");
        FadeScript fade = Scenes.Find<FadeScript>();
        Engine.Run(1);
        Assert.Equal(0, fade.GetComponent<Renderer>().material.color.a);
        Assert.False(fade.fadeOut);
        fade.fadeIn = true;
        Engine.Run(1);
        Assert.Equal(1, fade.GetComponent<Renderer>().material.color.a);
        Assert.False(fade.fadeIn);
    }

    [Fact]
    public void SpawnsComeSoonerDownToOneSecond()
    {
        Load("MainScene");
        EnemySpawnManager spawner = Scenes.Find<EnemySpawnManager>();
        spawner.spawnInterval = 1.5f;
        List<float> times = new List<float>();
        for (int frame = 1; frame <= 2900; frame++)
        {
            Engine.Step();
            // A higher count marks a spawn in this frame, timed as frame × 0.02, so frame 75 gives
            // 1.5 s.
            if (spawner.Enemies.Count > times.Count)
            {
                times.Add(frame * Engine.frameTime);
                Transform enemy = spawner.Enemies.Last();
                Assert.Equal(spawner.enemyParent.transform, enemy.parent);
                // Each new enemy starts on one of the muzzle points, (-8, 0, 8) or (8, 0, 8).
                Assert.Contains(spawner.muzzle, m => m.position.ToString() == enemy.position.ToString());
            }
        }
        List<float> gaps = times.Zip(times.Skip(1), (a, b) => b - a).ToList();
        Assert.InRange(times[0], 1.4f, 1.52f);
        Assert.True(gaps[20] < gaps[0]);
        // 2900 frames make 58 seconds; every gap that starts after 52 s must lie within about a
        // frame of one second.
        Assert.All(gaps.Where((gap, i) => times[i] > 52), gap => Assert.InRange(gap, 0.95f, 1.03f));
    }
}
