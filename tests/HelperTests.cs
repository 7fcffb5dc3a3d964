/*
 * Runs helper components inside the EngineTest harness. Each test builds scene objects in a Build
 * callback, some after Begin. It then feeds fake input, advances time with Engine.Run or
 * Engine.Frame, and asserts on positions, renderer state, component flags or the Count tally of
 * recorded messages. The four tests cover camera following and the fishing-line curve, enabling of
 * parts by distance or visibility, touch and 2D hit reporting, and UnityEvent invokers driven by
 * lifecycle or timers.
 */
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using Xunit;
using static Scenes;

public class HelperTests : EngineTest
{
    [Fact]
    public void CamerasFollowTheFishingLineCurvesAndThePixelCameraCycles()
    {
        // While TrackCam.stare_point is still set, the camera is expected to sit exactly on the
        // player after half a second of walking right. Clearing it makes the two positions differ
        // after another half second.
        Transform player = Begin();
        Transform cam = Camera.main.transform;
        Input.SetAxis("Horizontal", 1f);
        Engine.Run(0.5f);
        Assert.Equal(player.position, cam.position);
        Find<TrackCam>().stare_point = null;
        Engine.Run(0.5f);
        Assert.NotEqual(player.position, cam.position);

        FollowCameraY follow = null;
        FishingLine line = null;
        PixelCamera.PixelCamera pixel = null;
        Build(() =>
        {
            // The backdrop starts at x 7. The assert below expects FollowCameraY to keep x 7 and z
            // 0 and to match only the y coordinate to the player's.
            follow = Obj("Backdrop", null, 7f, 0f).AddComponent<FollowCameraY>();
            line = Obj("Line").AddComponent<FishingLine>();
            line.lineRenderer = line.gameObject.AddComponent<LineRenderer>();
            // These are three control points for the curve. Its sampled output must hold more than
            // three positions, start at A, end at C and pass through B.
            line.interpolation_transforms = new[] { Obj("A", null, 0f, 5f), Obj("B", null, 2f, 3f), Obj("C", null, 4f, 4f) }.Select(g => g.transform).ToArray();
            pixel = Obj("Pixel").AddComponent<PixelCamera.PixelCamera>();
            Set(Obj("Controller").AddComponent<PixelCamera.Examples.ExampleController>(), "pixelCamera", pixel);
        });
        Assert.Equal(new Vector3(7f, player.position.y, 0f), follow.transform.position);
        Transform[] points = line.interpolation_transforms;
        // Reads the LineRenderer back on every call, so the later asserts see the curve as redrawn
        // after a frame.
        Vector3[] drawn() => Enumerable.Range(0, line.lineRenderer.positionCount).Select(line.lineRenderer.GetPosition).ToArray();
        Assert.True(drawn().Length > 3);
        // Checks A against the first drawn point and C against the last. The middle pair compares
        // B with itself, so B's presence on the curve is checked by the Contains assert instead.
        Assert.Equal(points.Select(p => p.position), new[] { drawn().First(), points[1].position, drawn().Last() });
        Assert.Contains(points[1].position, drawn());
        // Moving C to (6, 1) and stepping one frame must move the drawn end with it, so the curve
        // is recomputed while running.
        points[2].position = new Vector3(6f, 1f);
        Engine.Frame();
        Assert.Equal(points[2].position, drawn().Last());

        // Space, Return and left mouse each get a press and a frame. The asserts expect these
        // three presses to bring usedShader back to 0 and one more Space to give 1.
        foreach (string press in new[] { "Space", "Return", "mouse 0" })
        {
            Input.Press(press);
            Engine.Frame();
        }
        Assert.Equal(0, pixel.usedShader);
        Input.Press("Space");
        Engine.Frame();
        Assert.Equal(1, pixel.usedShader);
    }

    [Fact]
    public void PartsRunWhileSeenOrNearAndSpritesFaceTheirMotion()
    {
        Transform player = Begin();
        GameObject seen = null, part = null;
        GamePauseHelper behaviour = null;
        ParticleSystem particles = null;
        SpriteRenderer bird = null;
        Renderer glow = null;
        Build(() =>
        {
            // The object starts at x 30. ComponentOptimizer is expected to disable the listed
            // behaviour and deactivate the listed object there, turn both on at x 2, and turn them
            // off again back at x 30.
            seen = Obj("Optimized", null, 30f, 0.5f);
            seen.AddComponent<Renderer>();
            ComponentOptimizer optimizer = seen.AddComponent<ComponentOptimizer>();
            optimizer.components = new MonoBehaviour[] { behaviour = Obj("Behaviour").AddComponent<GamePauseHelper>() };
            optimizer.objs = new[] { part = Obj("Part") };
            // The particle system plays where it starts. After moving to x 20,
            // ParticleSystemOptimizer is given 1.1 s to stop it.
            particles = Obj("Fire", null, 5f, 0.5f).AddComponent<ParticleSystem>();
            particles.gameObject.AddComponent<ParticleSystemOptimizer>();
            bird = Obj("Bird", null, 2f, 3f).AddComponent<SpriteRenderer>();
            bird.gameObject.AddComponent<DotTweenSpeedDetector>();
            // ParticleLayerHelper is expected to copy layerName and sort_layer onto the Renderer
            // on its own object as sorting layer name and order.
            ParticleLayerHelper layer = Obj("Glow").AddComponent<ParticleLayerHelper>();
            layer.layerName = "fx";
            layer.sort_layer = 3;
            glow = layer.GetComponent<Renderer>();
        });
        Assert.False(behaviour.enabled || part.activeSelf);
        seen.transform.position = new Vector3(2f, 0.5f);
        Engine.Frame();
        Assert.True(behaviour.enabled && part.activeSelf);
        seen.transform.position = new Vector3(30f, 0.5f);
        Engine.Frame();
        Assert.False(behaviour.enabled || part.activeSelf);

        Assert.True(particles.isPlaying);
        particles.transform.position = new Vector3(20f, 0.5f);
        Engine.Run(1.1f);
        Assert.False(particles.isPlaying);

        // Ten frames of 0.1 steps to the left give DotTweenSpeedDetector leftward motion to read,
        // which must turn on flipX.
        for (int i = 0; i < 10; i++)
        {
            bird.transform.position -= new Vector3(0.1f, 0f);
            Engine.Frame();
        }
        Assert.True(bird.flipX);
        Assert.Equal("fx", glow.sortingLayerName);
        Assert.Equal(3, glow.sortingOrder);
    }

    [Fact]
    public void ATouchOnGSetsTheEndPointAndA2DHitOnGIsReported()
    {
        TouchController touch = null;
        Build(() =>
        {
            // The camera sits 10 units back on z, facing the colliders placed at z 0.
            GameObject cam = Obj("Camera", null, 0f, 0f, "MainCamera");
            cam.transform.position = new Vector3(0f, 0f, -10f);
            cam.AddComponent<Camera>();
            // Floor is tagged G at the origin and Wall is untagged at x 3. Floor2D is a 2D box
            // tagged G at x -3 for the SetTouchPoint2D path.
            Obj("Floor", null, 0f, 0f, "G").AddComponent<BoxCollider>();
            Obj("Wall", null, 3f, 0f).AddComponent<BoxCollider>();
            Box(Obj("Floor2D", null, -3f, 0f, "G"), 1f, 1f);
            touch = Obj("Touch").AddComponent<TouchController>();
        });
        // rayHitPnt is private, so it is read through reflection.
        Vector3 end() => (Vector3)typeof(TouchController).GetField("rayHitPnt", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(touch);
        // Queues one touch in the Began phase whose screen x grows with the argument, then runs a
        // frame so TouchController processes it.
        void Tap(float x) { Input.touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(960f + 108f * x, 540f) }); Engine.Frame(); }
        Tap(0f);
        // A tap over the G floor stores (0, 0, -0.5). A tap over the untagged wall leaves that
        // stored point unchanged.
        Assert.Equal(new Vector3(0f, 0f, -0.5f), end());
        Tap(3f);
        Assert.Equal(new Vector3(0f, 0f, -0.5f), end());
        // A 2D hit on the G box is expected to log once, with coordinates formatted to two
        // decimals.
        touch.SetTouchPoint2D(new Vector3(-3f, 0f));
        Assert.Equal(1, Count("hit G at: (-3.00, 0.00)"));
    }

    [Fact]
    public void EventsFireOnAwakeDestroyIntervalAndDelay()
    {
        int awake = 0, destroyed = 0, repeated = 0, delayed = 0;
        // Wraps a counter bump in a one-listener UnityEvent so each invoker's calls land in their
        // own variable.
        UnityEvent Counting(System.Action count) { UnityEvent e = new UnityEvent(); e.AddListener(() => count()); return e; }
        GameObject doomed = null;
        Build(() =>
        {
            Obj("Awake").AddComponent<InvokeOnAwake>().invokeMethod = Counting(() => awake++);
            (doomed = Obj("Doomed")).AddComponent<InvokeOnDestroy>().invokeMethod = Counting(() => destroyed++);
            // This object is not destroyed directly. Its InvokeOnDestroy fires when Scenes.Load
            // tears the scene down, which raises destroyed to 2.
            Obj("Unloaded").AddComponent<InvokeOnDestroy>().invokeMethod = Counting(() => destroyed++);
            Obj("Interval").AddComponent<InvokeRepeatingOnInterval>().invokeMethod = Counting(() => repeated++);
            InvokeWithTime timed = Obj("Timed").AddComponent<InvokeWithTime>();
            timed.invokeMethod = Counting(() => delayed++);
            timed.delay_time = 2f;
        });
        Assert.Equal(1, awake);
        Object.Destroy(doomed);
        Engine.Frame();
        Assert.Equal(1, destroyed);
        // With delay_time at 2 s there is no call after 1.8 s and one call by 2.1 s of total run
        // time.
        Engine.Run(1.8f);
        Assert.Equal(0, delayed);
        Engine.Run(0.3f);
        Assert.Equal(1, delayed);
        // Totals run so far are about 4.9 s, then 5.1 s, then 15.1 s. The counts are 0, 1 and 3,
        // matching calls near 5, 10 and 15 s.
        Engine.Run(2.8f);
        Assert.Equal(0, repeated);
        Engine.Run(0.2f);
        Assert.Equal(1, repeated);
        Engine.Run(10f);
        Assert.Equal(3, repeated);
        Scenes.Load("Empty");
        Assert.Equal(2, destroyed);

        // This runs after the scene load. It expects true for the exact type and for the Renderer
        // base class, and false for an unrelated Renderer subclass.
        SpriteRenderer sprite = Obj("Sprite").AddComponent<SpriteRenderer>();
        Assert.True(sprite.IsSameOrSubclassOf<SpriteRenderer>());
        Assert.True(sprite.IsSameOrSubclassOf<Renderer>());
        Assert.False(sprite.IsSameOrSubclassOf<LineRenderer>());
    }
}
