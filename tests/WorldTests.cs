/*
 * Builds small worlds, either the Main scene through Begin or objects made from scratch in Build.
 * They check enemies, squids, the mushroom, the boss and its trigger, lava, bricks, water, the
 * portal, spells, rocks, boats, dust, dialogue and music triggers, and end-of-game loaders.
 * Objects are teleported by setting positions, then a frame or timed run follows, so zone entry
 * and exit come from moving in and out of the boxes Trigger makes. Expectations are read from
 * Rigidbody2D velocity and gravity, Animator booleans, health fields, PlayerPrefs, the active
 * scene name and the Count of recorded sound messages.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Scenes;

public class WorldTests : EngineTest
{
    /// <summary>
    /// Wraps Obj and Box to make a 1 by 1 box at (x, y), with y defaulting to 0.5. The tests use
    /// these boxes as the zones the components under test react to.
    /// </summary>
    static GameObject Trigger(string name, float x, float y = 0.5f)
    {
        GameObject g = Obj(name, null, x, y);
        Box(g, 1f, 1f, true);
        return g;
    }

    [Fact]
    public void SightedPlayerIsChasedAttackedAndTheEnemyFallsApart()
    {
        Transform player = Begin();
        Enemy enemy = Find<Enemy>();
        Rigidbody2D body = enemy.GetComponent<Rigidbody2D>();
        Transform parent = enemy.transform.parent;
        // The enemy's parent is placed 3 units right with attackRange 1.5. It stays still for 0.5
        // s, and by 1.1 s it moves left at speed 2 with a negative lossy scale x.
        enemy.attackRange = 1.5f;
        parent.position = new Vector3(3f, 0.5f);
        Engine.Run(0.5f);
        Assert.Equal(0f, body.velocity.x);
        Engine.Run(0.6f);
        Assert.Equal(-2f, body.velocity.x);
        Assert.True(enemy.transform.lossyScale.x < 0f);
        // After 3 more seconds the attack animation is on and its sound has played.
        Engine.Run(3f);
        Assert.True(enemy.GetComponent<Animator>().GetBool("Attack"));
        Assert.NotEqual(0, Count("sound enemy attack"));

        Platformer2DUserControl control = player.GetComponent<Platformer2DUserControl>();
        // Moving far away for a frame first makes the next weapon contact a fresh entry. That one
        // contact must cost between 5 and 14 health.
        player.position = new Vector3(-40f, 0.5f);
        Engine.Frame();
        int health = control.health;
        player.position = GameObject.Find("EnemyWeapon").transform.position;
        Engine.Frame();
        Assert.InRange(health - control.health, 5, 14);

        // One point of damage plays pain once and starts bone_spill. Two 500 hits produce a single
        // death sound, so hitting a dead enemy does not die again.
        int pains = Count("sound pain");
        enemy.SendMessage("ApplyDamage", 1);
        Assert.Equal(pains + 1, Count("sound pain"));
        Assert.True(enemy.bone_spill.isPlaying);
        enemy.SendMessage("ApplyDamage", 500);
        enemy.SendMessage("ApplyDamage", 500);
        Assert.Equal(1, Count("sound enemy death"));
        // The skeleton pieces take the enemy's lossy scale as their local scale, and the
        // Assert.All check requires a nonzero velocity on their Rigidbody2D bodies. One frame
        // later the enemy's parent is gone.
        GameObject pieces = GameObject.Find("FallApartSkeleton(Clone)");
        Assert.Equal(enemy.transform.lossyScale, pieces.transform.localScale);
        Assert.All(pieces.GetComponentsInChildren<Rigidbody2D>(), r => Assert.NotEqual(Vector2.zero, r.velocity));
        Engine.Frame();
        Assert.False(parent);
    }

    [Fact]
    public void SquidsStopFlyingInTheFieldAndAMushroomRearmsAfter12s()
    {
        Squid squid = null;
        Enemy enemy = null;
        Animator mushroom = null;
        Transform player = null;
        Build(() =>
        {
            Common();
            // The field is at (0, 20). The squid and a plain enemy start at x 10, outside it, and
            // the enemy gets gravity 0 so both begin alike.
            Trigger("Field", 0f, 20f).AddComponent<AntiSquidFlyingField>();
            squid = EnemyAt<Squid>(10f, 20f);
            enemy = EnemyAt<Enemy>(10f, 30f);
            enemy.GetComponent<Rigidbody2D>().gravityScale = 0f;
            mushroom = Obj("Mushroom", null, -10f, 0f).AddComponent<Animator>();
            mushroom.gameObject.AddComponent<AudioSource>();
            mushroom.gameObject.AddComponent<MagicalMushroom>().mushroom_sfx = Clip("mushroom");
            // The PlayerSensor is a 2 by 2 box under the mushroom.
            Box(Obj("Sensor", mushroom.gameObject), 2f, 2f, true).gameObject.AddComponent<PlayerSensor>();
            player = Obj("Player", null, 0f, 50f, "Player").transform;
            player.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0f;
            Box(player.gameObject, 1f, 1f);
        });
        Rigidbody2D body = squid.GetComponent<Rigidbody2D>();
        // A squid flies with gravity 0. Inside the field it gets gravity 1 while the plain enemy
        // stays at 0, and leaving the field restores 0.
        Assert.Equal(0f, body.gravityScale);
        squid.transform.position = new Vector3(0f, 20f);
        enemy.transform.position = new Vector3(0f, 20f);
        Engine.Frame();
        Assert.Equal(1f, body.gravityScale);
        Assert.Equal(0f, enemy.GetComponent<Rigidbody2D>().gravityScale);
        squid.transform.position = new Vector3(10f, 20f);
        Engine.Frame();
        Assert.Equal(0f, body.gravityScale);

        // Moves the player into the sensor for one frame, then back to y 50 for one frame.
        void Visit() { player.position = new Vector3(-10f, 0f); Engine.Frame(); player.position = new Vector3(0f, 50f); Engine.Frame(); }
        // Two visits leave the mushroom active with one sound. After 12 s it is inactive, and the
        // next visit sounds again for a total of 2.
        Visit();
        Visit();
        Assert.True(mushroom.GetBool("Active"));
        Assert.Equal(1, Count("sound mushroom"));
        Engine.Run(12f);
        Assert.False(mushroom.GetBool("Active"));
        Visit();
        Assert.Equal(2, Count("sound mushroom"));
    }

    [Fact]
    public void BossSpawnsOnceTeleportsOnItsTimerAndItsDeathEndsTheGame()
    {
        Transform player = null;
        GameObject trigger = null;
        Build(() =>
        {
            Common();
            // The player is built by hand with gravity 0 so it stays where it is placed.
            player = Obj("Player", null, 0f, 0f, "Player").transform;
            player.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0f;
            Box(player.gameObject, 1f, 1f);
            Obj("GameController", null, 0f, 0f, "GameController").AddComponent<GameController>();
            Obj("TeleportPoint", null, 10f, 2f, "TeleportPoint");
            GameObject prefab = Engine.Prefab("BossRoot");
            Boss boss = Obj("Boss", prefab).AddComponent<Boss>();
            boss.gameObject.AddComponent<Animator>();
            boss.attackAnimationForTiming = new AnimationClip { length = 1.5f };
            boss.firesystem = Engine.Prefab("Fire");
            boss.head_position = Obj("Head", boss.gameObject, 0f, 1f).transform;
            boss.hurt = Clip("boss hurt");
            boss.sfx_death = Clip("boss death");
            boss.sfx_teleport = Clip("boss teleport");
            trigger = Trigger("BossTrigger", 5f, 0f);
            trigger.AddComponent<InstantiateBoss>().boss_prefab = prefab;
        });
        // Entering the trigger at x 5 sets the Boss pref to 1, destroys the trigger and leaves a
        // Boss in the scene.
        player.position = new Vector3(5f, 0f);
        Engine.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("Boss"));
        Assert.False(trigger);
        Boss spawned = Find<Boss>();
        Assert.NotNull(spawned);

        Build(() =>
        {
            InterceptForBossBattle intercept = Obj("Intercept").AddComponent<InterceptForBossBattle>();
            intercept.teleport_loc = Obj("BossSpot", null, 30f, 1f).transform;
            intercept.sfx_teleport = Clip("teleport");
        });
        // InterceptForBossBattle moves the player to teleport_loc as soon as it is built.
        Assert.Equal(new Vector3(30f, 1f), player.position);
        Engine.Run(1.1f);
        // By 1.1 s the boss parent sits at the TeleportPoint (10, 2) with scale x -1 and
        // attacking. The asserts expect one teleport sound by 2.7 s and two by 2.9 s.
        Assert.Equal(new Vector3(10f, 2f), spawned.transform.parent.position);
        Assert.Equal(-1f, spawned.transform.parent.localScale.x);
        Assert.True(spawned.GetComponent<Animator>().GetBool("Attack"));
        Engine.Run(1.6f);
        Assert.Equal(1, Count("sound boss teleport"));
        Engine.Run(0.2f);
        Assert.Equal(2, Count("sound boss teleport"));

        // 40 damage spawns a Fire clone. 70 and then 10 more, 120 in all, play the death sound
        // once and set Death.
        spawned.ApplyDamage(40);
        Assert.NotNull(GameObject.Find("Fire(Clone)"));
        spawned.ApplyDamage(70);
        spawned.ApplyDamage(10);
        Assert.Equal(1, Count("sound boss death"));
        Assert.True(spawned.GetComponent<Animator>().GetBool("Death"));
        // The ending passes through Empty by 5.8 s and reaches End Scene by 6.1 s, with the Boss
        // pref cleared to 0.
        Engine.Run(5.8f);
        Assert.Equal("Empty", SceneManager.GetActiveScene().name);
        Engine.Run(0.3f);
        Assert.Equal("End Scene", SceneManager.GetActiveScene().name);
        Assert.Equal(0, PlayerPrefs.GetInt("Boss"));
    }

    [Fact]
    public void LavaBrickSpellWaterAndPortalAct()
    {
        Transform player = Begin();
        Enemy enemy = Find<Enemy>();
        enemy.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        Platformer2DUserControl control = player.GetComponent<Platformer2DUserControl>();
        LavaTrap lava = null;
        Rigidbody2D brick = null;
        Build(() =>
        {
            // Lava sits at x -20, starts with its collider on and sparks playing, and hurts with
            // the spikes clip. The brick is frozen at y 1.5.
            lava = Trigger("Lava", -20f).AddComponent<LavaTrap>();
            lava.sys = new[] { Obj("Sparks", lava.gameObject).AddComponent<ParticleSystem>() };
            lava.sfx_spikes = Clip("spikes");
            brick = Obj("Brick", null, 0f, 1.5f).AddComponent<Rigidbody2D>();
            brick.constraints = RigidbodyConstraints2D.FreezeAll;
            Box(brick.gameObject, 1f, 1f);
            brick.gameObject.AddComponent<FallingBrick>();
            Trigger("Water", -30f).AddComponent<WaterForPlayer>();
            Trigger("Portal", -40f).AddComponent<Portal>().teleportLocation = Obj("Exit", null, -60f, 0.5f).transform;
        });
        Collider2D lava_collider = lava.GetComponent<Collider2D>();
        Assert.True(lava_collider.enabled && lava.sys[0].isPlaying);
        // The brick stays frozen at 0.4 s and is released by 0.6 s. The lava is off by 2.1 s and
        // on again by 6.1 s, by which time the brick is gone.
        Engine.Run(0.4f);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, brick.constraints);
        Engine.Run(0.2f);
        Assert.Equal(RigidbodyConstraints2D.None, brick.constraints);
        Engine.Run(1.5f);
        Assert.False(lava_collider.enabled || lava.sys[0].isPlaying);
        Engine.Run(4f);
        Assert.True(lava_collider.enabled);
        Assert.False(brick);
        // An enemy placed in the armed lava plays the spike sound and dies once.
        enemy.transform.position = lava.transform.position;
        Engine.Frame();
        Assert.Equal(1, Count("sound spikes"));
        Assert.Equal(1, Count("sound enemy death"));

        Animator anim = player.GetComponentInChildren<Animator>();
        // Water at -30 sets Swimming, and moving to -35 clears it. Entering the portal at -40
        // moves the player to the exit at x -60.
        player.position = new Vector3(-30f, 0.5f);
        Engine.Frame();
        Assert.True(anim.GetBool("Swimming"));
        player.position = new Vector3(-35f, 0.5f);
        Engine.Frame();
        Assert.False(anim.GetBool("Swimming"));
        player.position = new Vector3(-40f, 0.5f);
        Engine.Frame();
        Assert.Equal(-60f, player.position.x);

        GameObject spell = null;
        Build(() =>
        {
            spell = Trigger("Spell", -70f);
            spell.AddComponent<ExplosionSpell>().spell_sfx = Clip("spell");
        });
        // Two separate entries into the spell zone leave health between 86 and 93. The spell
        // object then removes itself within 2 s.
        for (int i = 0; i < 2; i++)
        {
            player.position = new Vector3(-70f, 0.5f);
            Engine.Frame();
            player.position = new Vector3(-75f, 0.5f);
            Engine.Frame();
        }
        Assert.InRange(control.health, 86, 93);
        Engine.Run(2f);
        Assert.False(spell);
    }

    [Fact]
    public void RocksHurtWhenFastBoatsArePushedDustPlaysAndEffectsGo()
    {
        Transform player = Begin();
        Enemy enemy = Find<Enemy>();
        enemy.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        Rigidbody2D rock = null, boat = null;
        ParticleSystem dust = null;
        GameObject effect = null;
        Build(() =>
        {
            rock = Obj("Rock", null, -20f, 0.25f).AddComponent<Rigidbody2D>();
            Box(rock.gameObject, 0.5f, 0.5f);
            rock.gameObject.AddComponent<Rock>();
            boat = Obj("Boat", null, 40f, 0.5f).AddComponent<Rigidbody2D>();
            Box(boat.gameObject, 2f, 1f);
            boat.gameObject.AddComponent<Boat>().deckLevel = Obj("Deck", boat.gameObject, 0f, 0.5f).transform;
            dust = Obj("Dust", Trigger("DustZone", -30f)).AddComponent<ParticleSystem>();
            dust.transform.parent.gameObject.AddComponent<GroundDust>();
            effect = Obj("Effect");
            effect.AddComponent<ParticleSystem>().duration = 0.3f;
            effect.AddComponent<DestroyParticleSysAfterPlay>();
        });
        // Puts the rock near the enemy with the given velocity for one frame. It then returns the
        // rock home and waits 0.1 s so the next call is a new contact.
        void Hit(Vector3 at, Vector2 velocity)
        {
            rock.transform.position = at;
            rock.velocity = velocity;
            Engine.Frame();
            rock.transform.position = new Vector3(-20f, 0.25f);
            Engine.Run(0.1f);
        }
        // A still rock beside the enemy does nothing. A fall at 3 and a slide at 2 each take 30,
        // 100 to 70 to 40, so a moving rock hurts whether it falls or slides.
        Hit(enemy.transform.position + new Vector3(0.6f, -0.25f), Vector2.zero);
        Assert.Equal(100, enemy.health);
        Hit(enemy.transform.position + new Vector3(0f, 0.8f), new Vector2(0f, -3f));
        Assert.Equal(70, enemy.health);
        Hit(enemy.transform.position + new Vector3(0.6f, -0.25f), new Vector2(2f, 0f));
        Assert.Equal(40, enemy.health);

        // The rock entering the dust zone starts the dust particles.
        rock.transform.position = new Vector3(-30f, 0.5f);
        Engine.Frame();
        Assert.True(dust.isPlaying);

        // The player starts just left of the boat and walks right into it. After 0.1 s the boat's
        // x velocity must be 10.061.
        player.position = new Vector3(38.4f, 0.5f);
        Input.SetAxis("Horizontal", 1f);
        Engine.Run(0.1f);
        Assert.Equal(10.061f, boat.velocity.x, 3);
        // The effect has a 0.3 s duration and removes its own object after playing.
        Assert.False(effect);
    }

    [Fact]
    public void DialoguesDuckTheMusicItSwapsOnceAndPrefabsSpawn()
    {
        Transform player = Begin();
        AudioSource music = GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>();
        music.Play();
        InstantiatePrefab spawner = null;
        GameObject swap = null;
        Build(() =>
        {
            DialogueTrigger dialogue = Trigger("Dialogue", -20f).AddComponent<DialogueTrigger>();
            dialogue.dialogue_prefab = Engine.Prefab("Speech");
            dialogue.delay = 0.5f;
            swap = Trigger("Swap", -30f);
            swap.AddComponent<GameMusicSwapTrigger>().vulcan_music = Clip("vulcan");
            // These act when built: MainSceneLoader spawns Level and Sky, and the last speech
            // bubble appears within 1 s.
            Obj("Speaker").AddComponent<InstantiateLastSpeechOnDelay>().lastSpeechBubble = Engine.Prefab("Last Speech");
            Obj("Loader").AddComponent<MainSceneLoader>().main_scene_objs = new[] { Engine.Prefab("Level"), Engine.Prefab("Sky") };
            spawner = Obj("Spawner").AddComponent<InstantiatePrefab>();
            spawner.prefab = Engine.Prefab("Thing");
        });
        Assert.NotNull(GameObject.Find("Level(Clone)"));
        Assert.NotNull(GameObject.Find("Sky(Clone)"));
        spawner.InstantiateInstance();
        Assert.NotNull(GameObject.Find("Thing(Clone)"));
        Engine.Run(1f);
        Assert.NotNull(GameObject.Find("Last Speech(Clone)"));

        // The 0.5 s dialogue delay keeps running after the player leaves at 0.4 s, so the speech
        // appears 0.2 s later outside the zone.
        player.position = new Vector3(-20f, 0.5f);
        Engine.Run(0.4f);
        Assert.Null(GameObject.Find("Speech(Clone)"));
        player.position = new Vector3(-25f, 0.5f);
        Engine.Run(0.2f);
        Assert.NotNull(GameObject.Find("Speech(Clone)"));
        // Staying back in the dialogue zone for 1 s ducks the music volume to 0.3.
        player.position = new Vector3(-20f, 0.5f);
        Engine.Run(1f);
        Assert.Equal(0.3f, music.volume, 4);

        // The swap zone stops the music at once and restarts it with the vulcan clip within 1 s.
        // It then removes itself.
        player.position = new Vector3(-30f, 0.5f);
        Engine.Frame();
        Assert.False(music.isPlaying);
        Engine.Run(1f);
        Assert.True(music.isPlaying);
        Assert.Equal("vulcan", music.clip.name);
        Assert.False(swap);
    }

    [Fact]
    public void EndEventsSaveAndMoveOnAndTheEndingsWipeSaves()
    {
        Build(() =>
        {
            // Building this writes essence_pick under pref_key_name. It loads Empty by 4.8 s and
            // next_scene_name by 5.1 s.
            TriggerEndSceneEvents end = Obj("End").AddComponent<TriggerEndSceneEvents>();
            end.essence_pick = "fire";
            end.pref_key_name = "essence";
            end.next_scene_name = "Chapter 2";
        });
        Assert.Equal("fire", PlayerPrefs.GetString("essence"));
        Engine.Run(4.8f);
        Assert.Equal("Empty", SceneManager.GetActiveScene().name);
        Engine.Run(0.3f);
        Assert.Equal("Chapter 2", SceneManager.GetActiveScene().name);
        // LastSceneNodeThingy leaves the scene alone at 2.8 s and loads Menu by 3.1 s.
        Build(() => Obj("Last").AddComponent<LastSceneNodeThingy>());
        Engine.Run(2.8f);
        Assert.Equal("Chapter 2", SceneManager.GetActiveScene().name);
        Engine.Run(0.3f);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);

        // This ending removes the saved essence key and sets final chapter to 1.
        // FinalSceneLoader's method then sets it back to 0, and a frame later Menu is active.
        Obj("Canvas").AddComponent<EndGameCanvasAwesomeEnd>().FinalSceneLoadMenu();
        Assert.Equal("none", PlayerPrefs.GetString("essence", "none"));
        Assert.Equal(1, PlayerPrefs.GetInt("final chapter"));
        Engine.Frame();
        Obj("Final").AddComponent<FinalSceneLoader>().FinalSceneLoadMenu();
        Assert.Equal(0, PlayerPrefs.GetInt("final chapter"));
        Engine.Frame();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }
}
