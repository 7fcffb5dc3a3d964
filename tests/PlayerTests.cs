/*
 * Plays the character mostly in the Main scene started by Begin, using simulated axes, keys and
 * button presses. Areas covered are walking, turning, crouching, freezing, jumping, pitch
 * variation, damage and death screens, melee and thrown axes, the health bottle, the kill zone,
 * and pausing by Cancel or the Steamworks overlay callback. Each block sets input, advances frames
 * or seconds, then reads transforms, Rigidbody2D velocity, Animator flags, label text or Count of
 * recorded sound messages. Input is reset between blocks so leftover axes do not carry into the
 * next check.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Scenes;

public class PlayerTests : EngineTest
{
    [Fact]
    public void WalkTurnCrouchAndJump()
    {
        Transform player = Begin();
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Input.SetAxis("Horizontal", 1f);
        Engine.Run(0.5f);
        // Half a second at full right input must cover 4 to 6 units, so walking speed is roughly 8
        // to 12 per second.
        Assert.InRange(player.position.x, 4f, 6f);
        Assert.True(player.localScale.x > 0f);
        Input.SetAxis("Horizontal", -1f);
        // Holding LeftControl while moving left is expected to flip localScale.x negative and give
        // an x velocity of exactly -3.6.
        Input.SetKey(KeyCode.LeftControl, true);
        Engine.Run(0.1f);
        Assert.True(player.localScale.x < 0f);
        Assert.Equal(-3.6f, body.velocity.x, 3);
        Input.SetKey(KeyCode.LeftControl, false);
        Input.SetAxis("Horizontal", 0f);
        Engine.Frame();

        // FreezeMovement arrives through SendMessage. While it is true a full right axis leaves x
        // velocity at 0, and after false the same input moves right again.
        player.SendMessage("FreezeMovement", true);
        Input.SetAxis("Horizontal", 1f);
        Engine.Run(0.1f);
        Assert.Equal(0f, body.velocity.x);
        player.SendMessage("FreezeMovement", false);
        Engine.Run(0.1f);
        Assert.True(body.velocity.x > 0f);
        Input.SetAxis("Horizontal", 0f);
        Engine.Frame();

        // The first Jump lifts the player above 1.5 within 0.3 s. The mid-air press adds no jump
        // sound, so the count is 1 after landing at y 0.5. A third press on the ground makes it 2.
        Input.Press("Jump");
        Engine.Run(0.3f);
        Assert.True(player.position.y > 1.5f);
        Input.Press("Jump");
        Engine.Run(2f);
        Assert.Equal(0.5f, player.position.y, 3);
        Assert.Equal(1, Count("sound jump"));
        Input.Press("Jump");
        Engine.Frame();
        Assert.Equal(2, Count("sound jump"));
    }

    [Fact]
    public void PlayClipPlaysOneOfTheSetAndPitchFluxuates()
    {
        AudioSource source = null;
        Build(() =>
        {
            Common();
            source = Obj("Speaker").AddComponent<AudioSource>();
            source.gameObject.AddComponent<PitchFluxuator>();
        });
        // PlayClip plays one clip of the given set, so exactly one of the two sounds is counted.
        SFXController.PlayClip(Clips("a", "b"));
        Assert.Equal(1, Count("sound a") + Count("sound b"));
        // Five samples one second apart must stay within 0.96 to 1.2 and must not all be equal, so
        // the pitch keeps changing over time.
        float[] pitches = Enumerable.Range(0, 5).Select(i => { Engine.Run(1f); return source.pitch; }).ToArray();
        Assert.All(pitches, p => Assert.InRange(p, 0.96f, 1.2f));
        Assert.True(pitches.Distinct().Count() > 1);
    }

    [Fact]
    public void DamageToDeathOpensTheDeathScreenAndContinueReloads()
    {
        // 18 damage takes the label from 100 to 82. 90 more goes past zero, and the death screen
        // must be absent at 0.9 s and present by 1.1 s.
        Begin();
        GameObject.FindGameObjectWithTag("Player").SendMessage("ApplyDamage", 18);
        Assert.Equal("health 82", Label<HealthLabel>());
        GameObject.FindGameObjectWithTag("Player").SendMessage("ApplyDamage", 90);
        Engine.Run(0.9f);
        Assert.Null(GameObject.Find("DeathScreen(Clone)"));
        Engine.Run(0.2f);
        Assert.Equal(1, Count("sound death screen"));
        Click("Continue");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        // One frame after the reload the health label reads 100 again.
        Engine.Frame();
        Assert.Equal("health 100", Label<HealthLabel>());
    }

    [Fact]
    public void Fire1SwingsOrPunchesAndTheHandAxeAndFistHitWhatTheyTouch()
    {
        Transform player = Begin();
        Platformer2DUserControl control = player.GetComponent<Platformer2DUserControl>();
        Animator anim = player.GetComponentInChildren<Animator>();
        GameObject hand = GameObject.Find("BattleAxe"), back = GameObject.Find("AxeOnBack");
        // With attack_delay at 0.5 s, the first Fire1 swings, shows the hand axe and hides the
        // back one. A press on the next frame adds no attack sound, and one after a 0.5 s run
        // brings the count to 2.
        control.attack_delay = 0.5f;
        Input.Press("Fire1");
        Engine.Frame();
        Assert.True(anim.GetBool("AxeSwing"));
        Assert.True(hand.activeSelf);
        Assert.False(back.activeSelf);
        Input.Press("Fire1");
        Engine.Frame();
        Assert.Equal(1, Count("sound attack"));
        Engine.Run(0.5f);
        Input.Press("Fire1");
        Engine.Frame();
        Assert.Equal(2, Count("sound attack"));

        Enemy enemy = Find<Enemy>();
        // Freezing the enemy and shrinking its collider leaves the positions set by Touch as what
        // decides contact.
        enemy.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        enemy.GetComponent<BoxCollider2D>().size = new Vector2(0.1f, 0.1f);
        GameObject ground = null, bones = null, hittable = null;
        Build(() =>
        {
            Box(ground = Obj("Ledge", null, 0f, 50f, "Ground"), 0.1f, 0.1f);
            Box(bones = Obj("Bones", null, 0f, 50f, "Bones"), 0.1f, 0.1f);
            bones.AddComponent<Rigidbody2D>().gravityScale = 0f;
            bones.AddComponent<Bones>();
            Box(hittable = Obj("Crate", null, 0f, 50f, "Hittable"), 0.1f, 0.1f);
            hittable.AddComponent<Rigidbody2D>().gravityScale = 0f;
        });
        // Places the target on the weapon for one frame, then far away for one frame, so each call
        // makes one contact that starts and ends.
        void Touch(Transform target, Vector3 at)
        {
            target.position = at;
            Engine.Frame();
            target.position = new Vector3(-20f, 50f);
            Engine.Frame();
        }
        Touch(enemy.transform, hand.transform.position);
        // One axe hit costs 18: 100 to 82.
        Assert.Equal(82, enemy.health);
        Touch(ground.transform, hand.transform.position);
        Assert.Equal(1, Count("sound axe thud"));
        Touch(hittable.transform, hand.transform.position);
        // A body tagged Hittable is expected to be pushed to exactly (4.7, 1).
        Assert.Equal(new Vector2(4.7f, 1f), hittable.GetComponent<Rigidbody2D>().velocity);
        // Four separate contacts are enough to destroy the Bones object.
        for (int i = 0; i < 4; i++) Touch(bones.transform, hand.transform.position);
        Assert.False(bones);

        // Fire2 throws the carried axe, so after 1 s the hand axe is hidden and Fire1 punches
        // instead. The fist hit takes 2 health, 82 to 80.
        Engine.Run(0.5f);
        Input.Press("Fire2");
        Engine.Run(1f);
        Assert.False(hand.activeSelf);
        Input.Press("Fire1");
        Engine.Frame();
        Assert.True(anim.GetBool("Punch"));
        Touch(enemy.transform, GameObject.Find("Fist").transform.position + new Vector3(-0.1f, -0.1f));
        Assert.Equal(80, enemy.health);
    }

    [Fact]
    public void ThrownAxeFliesHitsThudsOnceAndIsPickedUpBelowTwo()
    {
        Transform player = Begin();
        Platformer2DUserControl control = player.GetComponent<Platformer2DUserControl>();
        // Throwing the carried axe leaves current_axes at 0, removes AxeOnBack, shows axes 0/2 and
        // spawns a ThrownAxe clone moving right.
        Input.Press("Fire2");
        Engine.Frame();
        Assert.Equal(0, control.current_axes);
        Assert.Null(GameObject.Find("AxeOnBack"));
        Assert.Equal("axes 0/2", Label<AxeLabel>());
        GameObject axe = GameObject.Find("ThrownAxe(Clone)");
        Assert.True(axe.GetComponent<Rigidbody2D>().velocity.x > 0f);
        // After 2 s the axe rests at y 0.25 and its landing thud has played once.
        Engine.Run(2f);
        Assert.Equal(0.25f, axe.transform.position.y, 3);
        Assert.Equal(1, Count("sound axe thud"));

        Enemy enemy = Find<Enemy>();
        enemy.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        // Each pass moves the enemy onto the resting axe for a frame and then away. Two contacts
        // at 18 each take 100 to 64.
        for (int i = 0; i < 2; i++)
        {
            enemy.transform.position = axe.transform.position;
            Engine.Frame();
            enemy.transform.position = new Vector3(25f, 0.5f);
            Engine.Frame();
        }
        Assert.Equal(64, enemy.health);

        // At current_axes 2 the touch leaves the axe in place. The frame at the origin ends that
        // contact, and at 0 the next touch picks the axe up and raises the count to 1.
        control.current_axes = 2;
        player.position = axe.transform.position;
        Engine.Frame();
        Assert.True(axe);
        player.position = Vector3.zero;
        Engine.Frame();
        control.current_axes = 0;
        player.position = axe.transform.position;
        Engine.Frame();
        Assert.False(axe);
        Assert.Equal(1, control.current_axes);
        Assert.Equal("axes 1/2", Label<AxeLabel>());

        // DropAxe takes the carried axe away again and puts a new ThrownAxe clone in the scene.
        player.SendMessage("DropAxe");
        Assert.Equal(0, control.current_axes);
        Assert.NotNull(GameObject.Find("ThrownAxe(Clone)"));
    }

    [Fact]
    public void BottleHealsToMaxAndTheKillZoneKillsOnce()
    {
        // After 10 damage, touching the bottle restores the full 100 and removes the bottle.
        Transform player = Begin();
        player.SendMessage("ApplyDamage", 10);
        player.position = GameObject.Find("HealthBottle").transform.position;
        Engine.Frame();
        Assert.Equal("health 100", Label<HealthLabel>());
        Assert.Null(GameObject.Find("HealthBottle"));

        Enemy enemy = Find<Enemy>();
        // The enemy is set to seek the player, who then drops to y -10 for a frame. The later 200
        // damage must leave controls, TrackCam and the enemy's private seekingPlayer flag off.
        // Fall death and death screen sounds each play once.
        enemy.SawPlayer(player);
        player.position = new Vector3(0f, -10f);
        Engine.Frame();
        player.SendMessage("ApplyDamage", 200);
        Assert.False(player.GetComponent<Platformer2DUserControl>().enabled);
        Assert.False(Find<TrackCam>().enabled);
        Assert.False((bool)typeof(Enemy).GetField("seekingPlayer", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(enemy));
        Engine.Run(1.1f);
        Assert.Equal(1, Count("sound fall death"));
        Assert.Equal(1, Count("sound death screen"));
        // Quit from the death screen must reset timeScale from 0.5 to 1 before Menu loads.
        Time.timeScale = 0.5f;
        Click("Quit");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CancelAndTheOverlayPauseOnlyAfterBeginAndNotAfterDeath()
    {
        // Before Begin is clicked, Cancel leaves timeScale at 1 and player control disabled.
        Open("Main");
        Input.Press("Cancel");
        Engine.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Find<Platformer2DUserControl>().enabled);
        Click("Begin");
        GameObject helper = null;
        Build(() => helper = Obj("PauseHelper"));
        // The object holding GamePauseHelper is expected to be deactivated while paused.
        helper.AddComponent<GamePauseHelper>();
        Transform player = GameObject.FindGameObjectWithTag("Player").transform;
        Input.SetAxis("Horizontal", 1f);
        Input.Press("Cancel");
        Engine.Run(1f);
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(GameObject.Find("PauseMenu"));
        Assert.False(helper.activeSelf);
        // With time frozen, a full second of right input moves the player at most 0.3.
        Assert.InRange(player.position.x, 0f, 0.3f);
        Input.Press("Cancel");
        Engine.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("PauseMenu"));
        // Cancel opens the pause menu again, and its Continue button resumes at timeScale 1.
        Input.Press("Cancel");
        Engine.Frame();
        Click("Continue");
        Assert.Equal(1f, Time.timeScale);

        // An overlay activation through the Steamworks callback pauses and a deactivation resumes.
        Steamworks.Callback<Steamworks.GameOverlayActivated_t>.Post(new Steamworks.GameOverlayActivated_t { m_bActive = 1 });
        Assert.Equal(0f, Time.timeScale);
        Steamworks.Callback<Steamworks.GameOverlayActivated_t>.Post(new Steamworks.GameOverlayActivated_t { m_bActive = 0 });
        Assert.Equal(1f, Time.timeScale);

        // After fatal damage Cancel does not pause. Quit after an overlay activation still ends on
        // Menu at timeScale 1.
        player.SendMessage("ApplyDamage", 200);
        Input.Press("Cancel");
        Engine.Frame();
        Assert.Equal(1f, Time.timeScale);
        Steamworks.Callback<Steamworks.GameOverlayActivated_t>.Post(new Steamworks.GameOverlayActivated_t { m_bActive = 1 });
        Click("Quit");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }
}
