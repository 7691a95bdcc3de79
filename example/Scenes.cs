// The game's scenes in build order, built in code from the project's own components, with tags,
// layers and serialized values set as the editor would. Art is a blank placeholder: stand-in cubes,
// named clips, plain materials and empty particle systems.
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Scenes
{
    public static void Register()
    {
        SceneManager.AddScene("Title", Title);
        SceneManager.AddScene("Instructions", () => new GameObject("Instructions").AddComponent<ClickToContinue>());
        SceneManager.AddScene("Game", Game);
        SceneManager.AddScene("Polygonal Explosion Testing Site", PolygonalExplosions);
        SceneManager.AddScene("Particle Explosion Testing", ParticleExplosions);
    }

    static void Title()
    {
        GameObject title = Cube("Title", Vector3.zero, Vector3.one);
        Set(title.AddComponent<UIDestroy>(), "shrapnelPrefab", Shrapnel(), "breakSound", new AudioClip("TitleBreak"), "density", 2);
        title.AddComponent<AudioSource>();
        new GameObject("LevelManager").AddComponent<LevelManager>();
    }

    static void Game()
    {
        Ground();
        Player(new Vector3(0, 1, 0));
        GameObject tiger = Cube("Tiger", new Vector3(0, 1, 6), new Vector3(1, 2, 1), "Tiger");
        tiger.AddComponent<Animator>();
        tiger.AddComponent<AudioSource>();
        Set(tiger.AddComponent<TigerController>(), "walkSpeed", 2f, "moveSpeed", 2f, "shotHeardSpeed", 5f, "footsteps", new[] { new AudioClip("TigerStep") }, "footstepDelay", 0.5f);
        Cube("Deer", new Vector3(6, 1, 0), new Vector3(1, 2, 1), "Deer");
        Cube("DeathZone", new Vector3(-6, 1, 0), new Vector3(2, 2, 8), "Death").GetComponent<Collider>().isTrigger = true;
        Set(new GameObject("Sky").AddComponent<SkyRotate>(), "rotationVelocity", new Vector3(0, 1, 0));
        GameManager();
    }

    static void PolygonalExplosions()
    {
        Ground();
        GameObject cube = Cube("Cube", new Vector3(0, 0.5f, 0), Vector3.one);
        cube.AddComponent<Rigidbody>();
        cube.AddComponent<AudioSource>();
        Set(cube.AddComponent<DestructibleObject>(), "shrapnelPrefab", Shrapnel(), "breakSound", new AudioClip("CubeBreak"), "density", 2);
        GameObject target = Cube("Target", new Vector3(-5, 0.5f, 5), Vector3.one);
        Set(new GameObject("ExplosionTest").AddComponent<ExplosionTest>(), "target", target, "explodeForce", 5f);
        Cube("Dummy", new Vector3(1.5f, 1, 0), new Vector3(1, 2, 1)).AddComponent<DamageIndicator>();
        GameObject ball = Cube("Ball", new Vector3(-5, 0.5f, -5), Vector3.one);
        Set(ball.AddComponent<BasicPhysicsMover>(), "moveSpeed", 3f);
        Set(ball.AddComponent<DoubleJump>(), "jumpForce", 5f);
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        Set(camera.AddComponent<FixedTrack>(), "target", ball.transform, "smoothTracking", true, "SmoothValue", 5f);
        GameManager();
    }

    static void ParticleExplosions()
    {
        Ground();
        var explosion = new GameObject("CrateExplosion");
        explosion.AddComponent<SphereCollider>();
        Set(explosion.AddComponent<ExplodeParticleManager>(), "breakSound", new AudioClip("CrateBreak"), "explodeSpeed", 5f, "explodeTimer", 1f);
        explosion.MakePrefab();
        foreach (var position in new[] { new Vector3(0, 0.75f, 3), new Vector3(4, 0.75f, 8) })
            Set(Cube("Crate", position, Vector3.one * 1.5f, "Destructible").AddComponent<ParticleDestructibleObject>(), "shrapnelPrefab", explosion);
        Player(new Vector3(0, 1, 0));
        GameObject walker = Cube("Walker", new Vector3(8, 0.5f, -5), Vector3.one);
        Set(walker.AddComponent<BasicMover>(), "moveSpeed", 0.05f);
        Set(new GameObject("Marker").AddComponent<AnchorObject>(), "anchorPos", walker.transform, "offset", new Vector3(0, 1.5f, 0));
        Set(Cube("Runner", new Vector3(-8, 1, -5), new Vector3(1, 2, 1)).AddComponent<ThirdPersonCamMover>(), "moveSpeed", 3f);
        var triangle = new GameObject("Triangle");
        triangle.transform.position = new Vector3(5, 0, 10);
        triangle.AddComponent<ExampleClass>();
        GameManager();
    }

    // The player of the game scene: body, noise sphere, head camera and the charge gun on it.
    static void Player(Vector3 position)
    {
        var player = new GameObject("Player") { tag = "Player" };
        player.transform.position = position;
        Set(player.AddComponent<BoxCollider>(), "size", new Vector3(1, 2, 1));
        AudioSource footStepSource = player.AddComponent<AudioSource>();
        var mover = player.AddComponent<ShrapnelGamePlayerMover>();
        GameObject noise = Child("NoiseSphere", player, Vector3.zero);
        Set(noise.AddComponent<SphereCollider>(), "isTrigger", true, "radius", 1f);
        noise.AddComponent<tigerDetect>();
        GameObject head = Child("Head", player, new Vector3(0, 0.3f, 0));
        head.tag = "MainCamera";
        Camera camera = head.AddComponent<Camera>();
        GameObject gun = Child("Gun", head, new Vector3(0.3f, -0.2f, 0.5f));
        gun.AddComponent<LineRenderer>().material = new Material();
        var lazor = new GameObject("LazorParticle");
        lazor.AddComponent<ParticleSystemDeleter>();
        var gunManager = gun.AddComponent<PlayerGunManager>();
        Set(gunManager, "gunTip", gun.transform, "playerCamera", camera, "gunLazor", gun.GetComponent<LineRenderer>(), "lazorParticle", lazor.MakePrefab(), "lazorDuration", 0.2f, "mover", mover, "lazorSounds", new[] { new AudioClip("Lazor") }, "headAnimator", head.AddComponent<Animator>(), "gunAnimator", gun.AddComponent<Animator>());
        var explosion = new GameObject("Explosion");
        Set(explosion.AddComponent<ExplosionController>(), "explosionSound", new AudioClip("Explosion"), "destroyDelay", 3f);
        var projectile = new GameObject("Projectile");
        Set(projectile.AddComponent<SphereCollider>(), "isTrigger", true, "radius", 0.2f);
        Set(projectile.AddComponent<GunProjectile>(), "explosionPrefab", explosion.MakePrefab(), "velocity", 0.25f);
        var shot = gun.AddComponent<GunShotManager>();
        Set(shot, "shootDelay", 0.5f, "projectileOffset", new Vector3(0, 0, 0.5f), "projectilePrefab", projectile.MakePrefab(), "chargingSound", new AudioClip("Charging"), "shootSound", new AudioClip("Shot"), "noiseSphere", noise.GetComponent<SphereCollider>(), "gunManager", gunManager, "mover", mover);
        foreach (string part in new[] { "ballPart", "specsPart", "littleExplosionPart" })
            Set(shot, part, Child(part, gun, Vector3.zero).AddComponent<ParticleSystem>());
        Set(mover, "moveSpeed", 4f, "headAnimator", head.GetComponent<Animator>(), "noiseSphere", noise.GetComponent<SphereCollider>(), "gunShot", shot, "footStepSource", footStepSource, "footsteps", new[] { new AudioClip("Step1"), new AudioClip("Step2") }, "footstepDelay", 0.4f);
    }

    static void Ground()
    {
        Cube("Ground", new Vector3(0, -0.5f, 0), new Vector3(60, 1, 60), "Ground");
    }

    static void GameManager()
    {
        var manager = new GameObject("GameManager");
        manager.AddComponent<DebugGM>();
        manager.AddComponent<Quitter>();
    }

    // Shards' prefab, as the title and the test cube use it.
    static GameObject Shrapnel()
    {
        GameObject shard = new GameObject("Shrapnel") { layer = 8 };
        shard.AddComponent<MeshFilter>();
        shard.AddComponent<MeshRenderer>();
        shard.AddComponent<MeshCollider>();
        shard.AddComponent<Rigidbody>();
        return shard.MakePrefab();
    }

    static GameObject Cube(string name, Vector3 position, Vector3 scale, string tag = "Untagged")
    {
        GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
        cube.name = name;
        cube.tag = tag;
        cube.transform.position = position;
        cube.transform.localScale = scale;
        return cube;
    }

    static GameObject Child(string name, GameObject parent, Vector3 localPosition)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        child.transform.localPosition = localPosition;
        return child;
    }

    // Sets serialized fields by name, private ones too, as the inspector does.
    static T Set<T>(T component, params object[] fieldsAndValues) where T : Component
    {
        for (int i = 0; i < fieldsAndValues.Length; i += 2)
        {
            FieldInfo field = null;
            for (var type = component.GetType(); field == null; type = type.BaseType)
                field = type.GetField((string)fieldsAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            field.SetValue(component, fieldsAndValues[i + 1]);
        }
        return component;
    }
}
