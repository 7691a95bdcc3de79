/*
 * Plays the Game scene through typed lines and checks how the player, gun, projectile, explosion
 * and tiger respond to one another. The player's noise sphere radius ties them together: walking,
 * idling, attacking and firing set it, and the tiger reacts to what it hears. Firing also calls
 * into the tiger, triggering Move and raising its speed to shotHeardSpeed until it stops again.
 */
using UnityEngine;
using Xunit;
using static Host;

public class PlayerTests
{
    [Fact]
    public void PlayerWalksAlongItsFacingTurnsWithTheMouseAndJumpsOnlyFromTheGround()
    {
        Load("Game");
        Transform player = Find("Player").transform;
        var body = player.GetComponent<Rigidbody>();
        Run("5", "Jump");
        float rising = body.velocity.y;
        Run("Jump");
        Assert.True(rising > 3 && body.velocity.y < rising);
        Run("60", "10 Vertical=1");
        // Ten lines of Vertical=1 with no turn move the player along +z only, with x staying
        // within 0.01.
        Assert.True(player.position.z > 0.5f && Mathf.Abs(player.position.x) < 0.01f);
        Run("30", "15 Mouse_X=3");
        Assert.Equal(90, player.rotation.eulerAngles.y, 1);
        float x = player.position.x;
        Run("10 Vertical=1");
        // After the mouse turned the player to 90 degrees, the same Vertical input now carries it
        // along +x.
        Assert.True(player.position.x > x + 0.5f);
    }

    [Fact]
    public void NoiseSphereFollowsWalkingIdlingAndAttackingAndFootstepsKeepTheirDelay()
    {
        Load("Game");
        var mover = Get<ShrapnelGamePlayerMover>("Player");
        string walked = Run("50 Vertical=1");
        Assert.Equal(8, mover.noiseSphere.radius);
        // Fifty walking lines give exactly three Step sounds, so the footstep delay spaces them
        // far apart; radius 8 is the walking value and 1 the idle one.
        Assert.Equal(3, Count(walked, "Player: plays Step"));
        Run("");
        Assert.Equal(1, mover.noiseSphere.radius);
        Run("send Player Attack");
        Assert.Equal(15, mover.noiseSphere.radius);
    }

    [Fact]
    public void Fire1ChargesThenFiresAProjectileThatWakesTheTigerAtShotSpeed()
    {
        Load("Game");
        Transform gun = Find("Gun").transform;
        var tiger = Get<TigerController>("Tiger");
        string charged = Run("Fire1");
        Assert.Contains("Gun: plays Charging", charged);
        Assert.Contains("ballPart: particles play", charged);
        Assert.Contains("specsPart: particles play", charged);
        Run("24");
        Assert.Null(Find("Projectile(Clone)"));
        string fired = Run("");
        // Fire1 and 24 more lines leave no projectile; the next line spawns it 0.5 in front of the
        // gun and plays the shot, the head trigger and the tiger's Move together.
        Assert.Equal(gun.position + new Vector3(0, 0, 0.5f), Find("Projectile(Clone)").transform.position);
        Assert.Contains("Gun: plays Shot", fired);
        Assert.Contains("Head: trigger FireWeaponTrigger", fired);
        Assert.Contains("Tiger: trigger Move", fired);
        Assert.Equal(tiger.shotHeardSpeed, tiger.moveSpeed);
        Run("10");
        // Ten lines after the shot the noise sphere has grown to 25, larger than the attack value
        // of 15.
        Assert.Equal(25, Get<ShrapnelGamePlayerMover>("Player").noiseSphere.radius);
    }

    [Fact]
    public void Fire2AimsAndNarrowsTheViewThenWidensItAgain()
    {
        Load("Game");
        var camera = Get<Camera>("Head");
        Run("10 Fire2");
        float aimed = camera.fieldOfView;
        Assert.True(Get<Animator>("Gun").GetBool("AimedBool") && aimed < 60);
        Run("");
        Assert.False(Get<Animator>("Gun").GetBool("AimedBool"));
        Assert.True(camera.fieldOfView > aimed);
    }

    [Fact]
    public void ProjectileFliesForwardAndExplodesOnTheTigerThenTheExplosionGoes()
    {
        Load("Game");
        Run("Fire1", "25");
        Transform projectile = Find("Projectile(Clone)").transform;
        float z = projectile.position.z;
        Run("");
        // One more line moves the projectile 0.25 along z.
        Assert.Equal(z + 0.25f, projectile.position.z, 3);
        Assert.Contains("Explosion(Clone): plays Explosion", Run("20"));
        Assert.Null(Find("Projectile(Clone)"));
        Run("140");
        Assert.NotNull(Find("Explosion(Clone)"));
        Run("20");
        Assert.Null(Find("Explosion(Clone)"));
    }

    [Fact]
    public void ProjectileExplodesOnlyOnTigersDeerAndGroundOrAfterItsDelay()
    {
        Load("Game");
        GameObject prefab = Get<GunShotManager>("Gun").projectilePrefab;
        foreach (var (target, explodes) in new[] { ("Tiger", true), ("Deer", true), ("Ground", true), ("Player", false), ("DeathZone", false) })
        {
            GameObject projectile = Object.Instantiate(prefab, Find(target).transform.position, Quaternion.identity);
            Run("");
            // Unity's overloaded == reports a destroyed object as null, so this checks that
            // spawning inside a tiger, a deer or the ground destroys the projectile within one
            // line, while the player and the death zone leave it alone.
            Assert.Equal(explodes, projectile == null);
        }
        GameObject astray = Object.Instantiate(prefab, new Vector3(0, 20, 0), Quaternion.Euler(-90, 0, 0));
        Run("195");
        // Fired straight up from 20 high it hits nothing; Unity's bool conversion shows it still
        // exists after 195 lines and is destroyed within the next 10.
        Assert.True(astray);
        Run("10");
        Assert.False(astray);
    }

    [Fact]
    public void TigerHearsFootstepsStalksAndStopsOnceButAShotSpeedsItUp()
    {
        Load("Game");
        var tiger = Get<TigerController>("Tiger");
        string heard = Run("5 Vertical=-1");
        Assert.Contains("Tiger: trigger Move", heard);
        Assert.Contains("Tiger: plays TigerStep", heard);
        float z = tiger.transform.position.z;
        Run("10");
        // At walkSpeed the tiger covers 0.4 along -z in ten lines.
        Assert.Equal(z - 0.4f, tiger.transform.position.z, 2);
        // Coming within the idle player's noise sphere, it hears the player again.
        Assert.Contains("Tiger: trigger Move", Run("150"));
        Assert.DoesNotContain("Stop", Run("100"));
        // Nothing says Stop for 100 lines, then exactly one Stop comes in the next 200.
        Assert.Equal(1, Count(Run("200"), "Tiger: trigger Stop"));

        Run("Fire1", "25");
        Vector3 from = tiger.transform.position;
        Run("10");
        // After the shot the tiger covers 1 unit in ten lines, faster than the 0.4 at walking
        // pace.
        Assert.Equal(1, (tiger.transform.position - from).magnitude, 2);
        Assert.Equal(1, Count(Run("260"), "Tiger: trigger Stop"));
        // Once the shot-driven stalk ends with its single Stop, moveSpeed falls back to walkSpeed.
        Assert.Equal(tiger.walkSpeed, tiger.moveSpeed);
    }

    [Fact]
    public void TigerInTheDeathZoneIsRemovedWhole()
    {
        Load("Game");
        Find("Tiger").transform.position = Find("DeathZone").transform.position;
        Run("");
        // Find returns null, so the whole Tiger object is gone, not just one of its parts.
        Assert.Null(Find("Tiger"));
    }

    [Fact]
    public void GunWithoutAHeadAnimatorLogsItsError()
    {
        Load("Game");
        new GameObject("Headless").AddComponent<PlayerGunManager>();
        Assert.Contains("Error: Hey, you dont have an animator on this player's head", Run(""));
    }
}
