/*
 * Enemy behaviour. Each physics step checks for ground and switches the walking sound. Move sets
 * horizontal velocity and facing. ApplyDamage plays pain effects and, at zero health, spawns a
 * fall-apart prefab. A sensor calling SawPlayer starts PursuePlayer, which alternates attacks
 * within attackRange and walking toward the player until PlayerDied clears seekingPlayer. Death
 * destroys the parent object, not just this one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public int health = 100;
    public float walk_speed = 10f;
    public float attack_delay = 0.5f;

    [SerializeField] private LayerMask m_WhatIsGround;                  
    private Transform m_GroundCheck;   
    /// <summary>
    /// Radius of the overlap circle at GroundCheck that decides grounding.
    /// </summary>
    const float k_GroundedRadius = .2f; 
    private bool m_Grounded;            
    const float k_CeilingRadius = .01f; 
    private Transform m_CeilingCheck;
    protected Animator m_Anim; 
    private Rigidbody2D m_Rigidbody2D;
    [SerializeField] private float m_MaxSpeed = 10f;

    public GameObject walking_speaker;

    protected bool m_FacingRight = true;
    public GameObject fall_apart_skeleton_prefab;
    public ParticleSystem bone_spill;

    protected AudioSource audio_voice;
    public AudioClip[] sfx_pain;
    public AudioClip sfx_death;
    public AudioClip sfx_attack;

    private bool isDEAD = false;

    protected bool seekingPlayer = true;
    protected Transform player_transform;
    public float attackRange = 0.3f;

    private void Awake()
    {
        m_GroundCheck = transform.Find("GroundCheck");
        m_CeilingCheck = transform.Find("CeilingCheck");
        m_Anim = GetComponent<Animator>();
        m_Rigidbody2D = GetComponent<Rigidbody2D>();
        audio_voice = GetComponent<AudioSource>();
        // About half of all enemies start out facing left.
        if (Random.value > 0.5f)
        {
            Flip();
        }
    }

    private void FixedUpdate()
    {
        // Reset every step; set true only if a ground-layer collider other than this object
        // overlaps the check circle.
        m_Grounded = false;

        Collider2D[] colliders = Physics2D.OverlapCircleAll(m_GroundCheck.position, k_GroundedRadius, m_WhatIsGround);
        for (int i = 0; i < colliders.Length; i++)
        {
            if (colliders[i].gameObject != gameObject)
                m_Grounded = true;
        }
        m_Anim.SetBool("Ground", m_Grounded);

        // The walking sound runs only while grounded and moving faster than 0.1 units per second
        // horizontally.
        if (m_Grounded && Mathf.Abs(m_Rigidbody2D.velocity.x) > 0.1f)
        {
            walking_speaker.SetActive(true);
        } else
        {
            walking_speaker.SetActive(false);
        }
    }
    public void Move(float move, bool crouch, bool jump)
    {
        // Move does nothing while airborne, so the current velocity is kept.
        if (m_Grounded)
        {
            // A vertical speed above 50 while grounded destroys the whole parent object.
            if (Mathf.Abs(m_Rigidbody2D.velocity.y) > 50f)
            {
                Destroy(transform.parent.gameObject);
            }

            m_Anim.SetFloat("Speed", Mathf.Abs(move));
            // PursuePlayer passes plus or minus walk_speed, so with the defaults the velocity is
            // 10 × 10 = 100 units per second.
            m_Rigidbody2D.velocity = new Vector2(move * m_MaxSpeed, m_Rigidbody2D.velocity.y);

            if (move > 0 && !m_FacingRight)
            {
                Flip();
            }
            else if (move < 0 && m_FacingRight)
            {
                Flip();
            }
        }
    }
    protected void Flip()
    {
        m_FacingRight = !m_FacingRight;

        Vector3 theScale = transform.localScale;
        // Negating the x scale mirrors this object and all its children, including the check
        // transforms.
        theScale.x *= -1;
        transform.localScale = theScale;
    }
    public virtual void ApplyDamage(int amount)
    {
        audio_voice.pitch = Random.Range(1f, 1.35f);
        // sfx_pain needs at least one clip; the int Random.Range excludes its max, so every index
        // it returns is in bounds.
        audio_voice.PlayOneShot(sfx_pain[Random.Range(0, sfx_pain.Length)]);

        bone_spill.Play();
        health -= amount;

        // isDEAD stops a second corpse from spawning if more damage arrives before the deferred
        // Destroy takes effect.
        if (health <= 0 && !isDEAD)
        {
            isDEAD = true;
            GameObject cache = Instantiate(fall_apart_skeleton_prefab, transform.position, transform.rotation);
            SetSkeletonPiecesMoving(cache);
            // Copies the world scale, so a flipped enemy leaves a mirrored corpse.
            cache.transform.localScale = transform.lossyScale;

            SFXController.PlayClip(sfx_death);
            Destroy(transform.parent.gameObject);
        }
    }

    void SetSkeletonPiecesMoving(GameObject obj)
    {
        Rigidbody2D[] rigids = obj.GetComponentsInChildren<Rigidbody2D>();
        foreach (Rigidbody2D r in rigids)
        {
            // Each piece gets a random direction with a speed of at most 3, since both random
            // factors are at most 1.
            r.velocity = Random.insideUnitCircle * Random.value * 3f;
        }
    }

    public virtual void SawPlayer(Transform player_trans)
    {
        player_transform = player_trans;
        // Every call starts a new coroutine; nothing here stops an earlier one.
        StartCoroutine(PursuePlayer());
    }

    public void PlayerDied()
    {
        seekingPlayer = false;
    }

    protected IEnumerator PursuePlayer()
    {
        // One-second pause before pursuit begins.
        yield return new WaitForSeconds(1f);

        while (seekingPlayer)
        {
            if (IsInAttackRange())
            {
                m_Anim.SetTrigger("Attack");
                audio_voice.PlayOneShot(sfx_attack);
                // After an attack the loop waits attack_delay plus the random 0.1 to 1 second
                // below.
                yield return new WaitForSeconds(attack_delay);
            } else
            {
                // Equal x values fall to the else branch and move left.
                if (player_transform.position.x > transform.position.x)
                {
                    Move(walk_speed, false, false);
                } else
                {
                    Move(-walk_speed, false, false);
                }
            }
            
            yield return new WaitForSeconds(Random.Range(0.1f, 1f));
        }
    }

    protected virtual bool IsInAttackRange()
    {
        // Uses full 3D distance, so a vertical gap also counts against attackRange.
        return (Vector3.Distance(transform.position, player_transform.position) < attackRange);
    }
}
