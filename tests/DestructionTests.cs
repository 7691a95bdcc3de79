using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Host;

public class DestructionTests
{
    const string Polygonal = "Polygonal Explosion Testing Site", Particles = "Particle Explosion Testing";

    [Fact]
    public void Fire1ShattersTheCubeOnceIntoPushedShards()
    {
        Load(Polygonal);
        GameObject cube = Find("Cube");
        Assert.Contains("Cube: plays CubeBreak", Run("Fire1"));
        Assert.Equal(6, cube.transform.childCount);
        foreach (Transform shard in cube.transform)
        {
            Vector3[] normals = shard.GetComponent<MeshFilter>().mesh.normals;
            Vector3 push = (normals[0] + normals[1] + normals[2]).normalized * 10;
            push.y /= 5;
            Assert.Equal(push, shard.GetComponent<Rigidbody>().velocity);
        }
        Assert.Empty(cube.GetComponent<MeshFilter>().mesh.triangles);
        Assert.Null(cube.GetComponent<Rigidbody>());
        Assert.Null(cube.GetComponent<Collider>());
        Assert.DoesNotContain("CubeBreak", Run("Fire1"));
    }

    [Fact]
    public void JumpMakesOneShardPerTargetTriangleAndSubmitReloads()
    {
        Load(Polygonal);
        Run("Jump");
        var shards = SceneManager.GetActiveScene().GetRootGameObjects().Where(o => o.name == "Shrapnel").ToList();
        Assert.Equal(12, shards.Count);
        Assert.All(shards, shard => Assert.Equal(8, shard.layer));
        Vector3 target = Find("Target").transform.position;
        Assert.All(shards, shard => Assert.True(Vector3.Dot(shard.GetComponent<Collider>().bounds.center - target, shard.GetComponent<Rigidbody>().velocity) > 0
            && shard.GetComponent<Collider>().bounds.SqrDistance(target) < 0.3f));
        Run("Submit");
        Assert.Equal(3, ActiveScene);
        Assert.Null(Find("Shrapnel"));
    }

    static int DummyDamageFromShardsOf(float mass)
    {
        Load(Polygonal);
        Run("Fire1");
        foreach (Transform shard in Find("Cube").transform)
            shard.GetComponent<Rigidbody>().mass = mass;
        var hits = Regex.Matches(Run("20"), @"HIT! Damage: (\d+)");
        int damage = hits.Sum(hit => int.Parse(hit.Groups[1].Value));
        Assert.Equal(100 - damage, Get<DamageIndicator>("Dummy").hp);
        Assert.Equal(6 - hits.Count, Find("Cube").transform.childCount);
        return damage;
    }

    [Fact]
    public void ShardsHittingTheDummyTakeDamageTimesSpeedTimesMassAndAreUsedUp()
    {
        int light = DummyDamageFromShardsOf(1), heavy = DummyDamageFromShardsOf(2);
        Assert.True(light > 0 && heavy >= 2 * light && heavy <= 2 * light + 1);
        GameObject shard = GameObject.CreatePrimitive(PrimitiveType.Cube);
        shard.layer = 8;
        shard.transform.position = new Vector3(0.85f, 1.5f, 0);
        shard.transform.localScale = Vector3.one * 0.2f;
        var body = shard.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.velocity = new Vector3(5, 0, 0);
        Run("");
        Assert.Equal(100 - heavy - 5, Get<DamageIndicator>("Dummy").hp);
    }

    [Fact]
    public void CrateTintsThenBurstsAndKnocksThePlayerIntoARagdollUntilSlow()
    {
        Load(Particles);
        GameObject crate = Find("Crate");
        Material material = crate.GetComponent<Renderer>().material;
        Run("send Crate TakeExplodyDamage 30");
        Assert.Equal(3.5f, material.color.r);
        string burst = Run("send Gun ShootLine", "");
        Assert.False(crate);
        Assert.NotNull(Find("LazorParticle(Clone)"));
        Assert.Contains("CrateExplosion(Clone): plays CrateBreak", burst);
        GameObject explosion = Find("CrateExplosion(Clone)");
        Assert.Equal(new Vector3(0, 0, 3), explosion.transform.position);
        Assert.Equal(5.196f, explosion.GetComponent<ExplodeParticleManager>().explodeRadius, 3);
        Assert.Same(material, explosion.GetComponent<ParticleSystemRenderer>().material);

        var player = Get<ShrapnelGamePlayerMover>("Player");
        var body = player.GetComponent<Rigidbody>();
        Run("15");
        Assert.True(explosion.GetComponent<SphereCollider>().radius > 2.5f);
        Assert.True(player.RagDolled && body.velocity.z < -5);
        Run("45");
        Assert.True(player.RagDolled && body.velocity.magnitude > 0.3f);
        Run("100");
        Assert.False(player.RagDolled);
    }

    [Fact]
    public void ExplosionBehindAWallPushesNothing()
    {
        Load(Particles);
        GameObject wall = GameObject.CreatePrimitive(PrimitiveType.Cube);
        wall.transform.position = new Vector3(0, 1, 1.3f);
        wall.transform.localScale = new Vector3(4, 2, 0.2f);
        Run("send Crate TakeExplodyDamage 50", "30");
        Assert.False(Get<ShrapnelGamePlayerMover>("Player").RagDolled);
        Assert.True(Get<Rigidbody>("Player").velocity.magnitude < 0.1f);
    }

    [Fact]
    public void CrateWithoutTheDestructibleTagGetsItWithAWarning()
    {
        Load(Particles);
        GameObject box = GameObject.CreatePrimitive(PrimitiveType.Cube);
        box.AddComponent<ParticleDestructibleObject>();
        Assert.Contains("Warning: Hey, your 'Cube' doesn't have the tag 'Destructible'", Run(""));
        Assert.Equal("Destructible", box.tag);
    }
}
