/*
 * Exercises the movement, camera, sky, laser and mesh scripts by loading a scene, typing input
 * lines through Host.Run and checking positions, rotations and velocities. Each test reloads its
 * scene before it reads any object.
 */
using UnityEngine;
using Xunit;
using static Host;

public class MoverTests
{
    [Fact]
    public void BasicMoverMovesAndTurnsWithTheInputAndTheMarkerKeepsItsOffset()
    {
        Load("Particle Explosion Testing");
        Transform walker = Find("Walker").transform;
        Run("3 Horizontal=1");
        Assert.Equal(8.15f, walker.position.x, 3);
        Assert.Equal(90, walker.rotation.eulerAngles.y, 1);
        Assert.Equal(walker.position + new Vector3(0, 1.5f, 0), Find("Marker").transform.position);
        // Host.Field walks up the base types to reach this non-public field; with swapZWithY on,
        // the Vertical input of the next two lines shows up as height, 0.6 in y.
        Field(walker.GetComponent<BasicMover>(), "swapZWithY").SetValue(walker.GetComponent<BasicMover>(), true);
        Run("2 Vertical=1");
        Assert.Equal(0.6f, walker.position.y, 3);
    }

    [Fact]
    public void ThirdPersonMoverMovesRelativeToTheCamera()
    {
        Load("Particle Explosion Testing");
        Transform runner = Find("Runner").transform;
        Run("15 Mouse_X=3", "10 Vertical=1");
        Assert.True(runner.position.x > -7.5f);
        Assert.Equal(-5, runner.position.z, 2);
        runner.position += Vector3.up;
        Run("Vertical=1");
        // Lifted one unit off the ground, one line with Vertical held must leave the y velocity at
        // exactly one fixed step of gravity, so forward input adds nothing upward.
        Assert.Equal(Physics.gravity.y * Time.fixedDeltaTime, runner.GetComponent<Rigidbody>().velocity.y, 3);
    }

    [Fact]
    public void BallMovesByVelocityWithFrozenRotationAndJumpsOnlyFromTheGround()
    {
        Load("Polygonal Explosion Testing Site");
        Transform ball = Find("Ball").transform;
        var body = ball.GetComponent<Rigidbody>();
        Run("10 Horizontal=1");
        Assert.Equal(-4.4f, ball.position.x, 2);
        Assert.True(body.freezeRotation);
        Assert.Equal(90, ball.rotation.eulerAngles.y, 1);
        Run("5", "Jump");
        float rising = body.velocity.y;
        Run("", "Jump");
        Assert.True(rising > 3 && body.velocity.y < rising);
        Run("Horizontal=1");
        // rising is read after the first Jump; the empty line, the second Jump and this line make
        // three fixed steps, so rising plus three gravity steps shows the airborne Jump added
        // nothing.
        Assert.Equal(rising + 3 * Physics.gravity.y * Time.fixedDeltaTime, body.velocity.y, 3);
    }

    [Fact]
    public void CameraSnapsBehindTheBallThenFollowsItSmoothly()
    {
        Load("Polygonal Explosion Testing Site");
        Transform camera = Find("Main Camera").transform, ball = Find("Ball").transform;
        Run("");
        // A single empty line already snaps the camera to the ball plus (0, 3, -5); after that it
        // lags, sitting between its start and the ball.
        Assert.Equal(ball.position + new Vector3(0, 3, -5), camera.position);
        Run("10 Horizontal=1");
        Assert.True(camera.position.x > -5 && camera.position.x < ball.position.x);
    }

    [Fact]
    public void SkyTurnsTriangleIsBuiltAndLaserSparksExpire()
    {
        Load("Game");
        Run("send Gun ShootLine", "9");
        Assert.Equal(10, Find("Sky").transform.rotation.eulerAngles.y, 2);
        Run("239");
        Assert.NotNull(Find("LazorParticle(Clone)"));
        Run("3");
        Assert.Null(Find("LazorParticle(Clone)"));
        Load("Particle Explosion Testing");
        Run("");
        Mesh triangle = Get<MeshFilter>("Triangle").mesh;
        Assert.Equal(3, triangle.vertices.Length);
        Assert.Equal(new[] { 0, 1, 2 }, triangle.triangles);
    }
}
