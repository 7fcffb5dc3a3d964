using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Scenes;

public class PlayerTests : EngineTest
{
    [Fact]
    public void J3_WalkTurnCrouchAndJump()
    {
        Transform player = Begin();
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Input.SetAxis("Horizontal", 1f);
        Engine.Run(0.5f);
        Assert.InRange(player.position.x, 4f, 6f);
        Assert.True(player.localScale.x > 0f);
        Input.SetAxis("Horizontal", -1f);
        Input.SetKey(KeyCode.LeftControl, true);
        Engine.Run(0.1f);
        Assert.True(player.localScale.x < 0f);
        Assert.Equal(-3.6f, body.velocity.x, 3);
        Input.SetKey(KeyCode.LeftControl, false);
        Input.SetAxis("Horizontal", 0f);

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
    public void J12_PlayClipPlaysOneOfTheSetAndPitchFluxuates()
    {
        AudioSource source = null;
        Build(() =>
        {
            Common();
            source = Obj("Speaker").AddComponent<AudioSource>();
            source.gameObject.AddComponent<PitchFluxuator>();
        });
        SFXController.PlayClip(Clips("a", "b"));
        Assert.Equal(1, Count("sound a") + Count("sound b"));
        float[] pitches = Enumerable.Range(0, 5).Select(i => { Engine.Run(1f); return source.pitch; }).ToArray();
        Assert.All(pitches, p => Assert.InRange(p, 0.96f, 1.2f));
        Assert.True(pitches.Distinct().Count() > 1);
    }

    [Fact]
    public void J6_DamageToDeathOpensTheDeathScreenAndContinueReloads()
    {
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
        Engine.Frame();
        Assert.Equal("health 100", Label<HealthLabel>());
    }
}
