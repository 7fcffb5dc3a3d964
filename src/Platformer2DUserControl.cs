/*
 * Turns player input into actions for a 2D platformer character and tracks its health, axes and
 * death. Update reads jump, melee and throw buttons, and FixedUpdate passes movement to
 * PlatformerCharacter2D. The axe state spans current_axes (capped at 2 by pickups), isHoldingAxe
 * and the visibility of the hand axe and back axe. Invoke calls re-enable attacks, the back axe
 * and jump sounds after delays. Both death paths use the static isAlive flag so they run only
 * once. Awake resets that flag and finds the health and axe labels, so it must run before any
 * method that updates those labels.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

[RequireComponent(typeof(PlatformerCharacter2D))]
public class Platformer2DUserControl : MonoBehaviour
{
    public PlatformerCharacter2D m_Character;
    private bool m_Jump;

    private Animator m_Anim;	

    /// <summary>
    /// Static, so its value outlives this instance and Awake sets it back to true.
    /// </summary>
    public static bool isAlive = true;

    public static int fist_damage = 2;
    public static int axe_damage = 18;
    public int health = 100;
    public int max_health = 100;
    private bool isAttackAllowed = true;

    public int current_axes = 1;


    public Transform projectile_spwn_pnt;
    public GameObject battle_axe;
    public GameObject player_head;
    public GameObject thrown_Axe_prefab;

    private HealthLabel health_label_ref;
    private AxeLabel axe_label;

    public float attack_delay = 0.0f;
    public AnimationClip axe_attack_length;

    public GameObject axe_on_back;


    private bool isJumpSFXArmed = true;

    public AudioClip[] jumps_sfxs;
    public AudioClip[] attack_sfxs;
    public AudioClip[] hurt_sfx;
    public AudioClip falldeath_sfx;
    public AudioClip health_sfx;

    public ParticleSystem blood_system;


    private bool isHoldingAxe = true;
    public Vector3 axe_throw_force;



    private bool isSwimming = false;


    void MeleeAttack(){
        
        // Only axe swings clear this flag, so punches are never locked out.
        if(isAttackAllowed == false){ return; }

        SFXController.PlayClip(attack_sfxs);

        if(isHoldingAxe == true){
            // With one axe, the back axe is hidden while it is swung. With two, one stays on the
            // back.
            if(current_axes == 1){
                battle_axe.SetActive(true);
                axe_on_back.SetActive(false);
            }else if(current_axes > 1){
                battle_axe.SetActive(true);
            }

            m_Anim.SetTrigger("AxeSwing");

            isAttackAllowed = false;
            // ReArmAttack runs after attack_delay and then schedules ReActivateBackAxe.
            Invoke("ReArmAttack", attack_delay);
        }else{ //not holding axe - do punch
            m_Anim.SetTrigger("Punch");
            
        }
        axe_label.SetAxeLabel(current_axes);
    }

    void RangeAttack(){
        if(isAttackAllowed == false){ return; }

        if(isHoldingAxe == true){
            SFXController.PlayClip(attack_sfxs);
            m_Anim.SetTrigger("AxeThrow");

            // The count drops before the spawn, so a throw with one axe leaves zero and hides the
            // back axe.
            current_axes--;
            if(current_axes <= 0){
                axe_on_back.SetActive(false);
            }
            
            GameObject clone = Instantiate(thrown_Axe_prefab, projectile_spwn_pnt.position, thrown_Axe_prefab.transform.rotation);

            clone.GetComponent<BattleAxeThrown>().EnableGroundThud();

            Vector3 throw_force;
            float torque = -0.3f;
            // A negative x scale means the character faces left, so the force's x and the torque
            // sign are mirrored. For example, with axe_throw_force (4,2,0) facing left, the force
            // becomes (-4,2,0) and the torque becomes 0.3.
            if(transform.localScale.x < 0){
                throw_force = new Vector3(-axe_throw_force.x, axe_throw_force.y, axe_throw_force.z);
                torque = 0.3f;
                clone.GetComponent<SpriteRenderer>().flipX = true;
            }else{
                throw_force = axe_throw_force;
            }

            Rigidbody2D rb = clone.GetComponent<Rigidbody2D>();
            rb.AddForce(throw_force, ForceMode2D.Impulse);
            rb.AddTorque(torque, ForceMode2D.Impulse);

            isHoldingAxe = false;
            battle_axe.gameObject.SetActive(false);


            isAttackAllowed = false;
            Invoke("ReArmAttack", attack_delay);
        }
        // If an axe is left, isHoldingAxe turns true again 0.5 s later through
        // DelayedEquipOfAxeAnimationHelper.
        if(current_axes > 0){
            EquipBackAxe();
        }

        axe_label.SetAxeLabel(current_axes);
    }    


    void ReArmAttack(){
        if(isSwimming == true){ battle_axe.SetActive(false); }
        // The back axe is waited on for the length of the attack clip, so it reappears after the
        // swing animation ends.
        Invoke("ReActivateBackAxe", axe_attack_length.length);
        isAttackAllowed = true;
        axe_label.SetAxeLabel(current_axes);
    }
    void ReActivateBackAxe(){
        if(current_axes >= 1){
            axe_on_back.SetActive(true);
        }
        axe_label.SetAxeLabel(current_axes);
    }



    /// <summary>
    /// Like a throw, but it uses the default force mode and fixed small forces, so the axe falls
    /// near the player.
    /// </summary>
    void DropAxe(){
        if(isHoldingAxe == true){
            GameObject clone = Instantiate(thrown_Axe_prefab, projectile_spwn_pnt.position, thrown_Axe_prefab.transform.rotation);

            Vector3 throw_force;
            float torque = -0.1f;

            current_axes--;
            if(current_axes <= 0){
                axe_on_back.SetActive(false);
            }

            if(transform.localScale.x < 0){
                throw_force = new Vector3(-1.0f, 1.0f, 0.0f);
                torque = 0.6f;
                clone.GetComponent<SpriteRenderer>().flipX = true;
            }else{
                throw_force = new Vector3(1.0f, 1.0f, 0.0f);
            }

            Rigidbody2D rb = clone.GetComponent<Rigidbody2D>();
            rb.AddForce(throw_force);
            rb.AddTorque(torque);

            isHoldingAxe = false;
            battle_axe.gameObject.SetActive(false);
        }

        axe_label.SetAxeLabel(current_axes);
    }


    /// <summary>
    /// The parameter hides the field, so this.isSwimming is needed to store it. While swimming, the
    /// hand axe is hidden and the axe is shown on the back.
    /// </summary>
    public void Swim(bool isSwimming){
        this.isSwimming = isSwimming;
        m_Anim.SetBool("Swimming", isSwimming);
        if(isSwimming == true && isHoldingAxe == true){
            battle_axe.SetActive(false);
            axe_on_back.SetActive(true);
        }else if(isHoldingAxe == true){
            axe_on_back.SetActive(true);
        }

    }


    public void PickUpAxe(){
        // Capped at two. A pickup at 2 leaves the count at 2 but still marks the axe as held.
        if(current_axes < 2){
            current_axes++;
        }
        if(current_axes > 0){
            axe_on_back.SetActive(true);
        }
        
        isHoldingAxe = true;

        if(isSwimming == false){
            battle_axe.SetActive(true);
        }

        axe_label.SetAxeLabel(current_axes);
    }
    void EquipBackAxe(){
        Invoke("DelayedEquipOfAxeAnimationHelper", 0.5f);
    }
    void DelayedEquipOfAxeAnimationHelper(){
        isHoldingAxe = true;
    }

    public void PlayerDeath(){
        // The guard stops a second death, such as damage arriving after a fall.
        if(isAlive == false){return;}
        isAlive = false;
        axe_on_back.SetActive(false);
        FindObjectOfType<PlayerControlHelper>().TogglePlayerControls(false);
        
        m_Anim.SetTrigger("Death");
        FindObjectOfType<TrackCam>().enabled = false;
        GameObject.FindGameObjectWithTag("GameController").SendMessage("PlayerDeathSequence");
    }

    /// <summary>
    /// Unlike PlayerDeath, this does not play the Death animation or hide the back axe.
    /// </summary>
    public void FallDeath(){
        if(isAlive == false){return;}
        isAlive = false;
        SFXController.PlayClip(new AudioClip[]{ falldeath_sfx });
        FindObjectOfType<PlayerControlHelper>().TogglePlayerControls(false);
        FindObjectOfType<TrackCam>().enabled = false;
        GameObject.FindGameObjectWithTag("GameController").SendMessage("PlayerDeathSequence");
    }


    /// <summary>
    /// Health is not clamped at zero, so it can go negative. The hurt sound plays only when the
    /// player survives.
    /// </summary>
    public void ApplyDamage(int amount){
        health = health - amount;
        blood_system.Play();

        health_label_ref.SetHealthLabel(health);

        if(health <= 0){
            PlayerDeath();
        }else{
            SFXController.PlayClip(hurt_sfx);
        }

    }
    public void GiveHealth(int amount){
        health = health + amount;
        SFXController.PlayClip(new AudioClip[]{ health_sfx });

        // The clamp comes after the addition. For example, 90 + 25 gives 115, which is stored as
        // 100.
        if(health > max_health){
             health = max_health;
        }

        health_label_ref.SetHealthLabel(health);
    }



    private void Awake()
    {
        m_Character = GetComponent<PlatformerCharacter2D>();
        m_Anim = m_Character.GetComponentInChildren<Animator>();
        health_label_ref = FindObjectOfType<HealthLabel>();
        axe_label = FindObjectOfType<AxeLabel>();

        isAlive = true;        
    }

    private bool allowed2Move = true;
    void FreezeMovement(bool b){
        // The argument means freeze, so it is inverted to get the move permission.
        allowed2Move = !b;
    }
    

    void Start(){
        if(current_axes <= 0){
            axe_on_back.SetActive(false);
        }
        
        axe_label.SetAxeLabel(current_axes);
    }

    private void Update()
    {
        // m_Jump stays true until FixedUpdate consumes it, so a press between physics steps still
        // counts.
        if (!m_Jump)
        {
            // Read the jump input in Update so button presses aren't missed.
            m_Jump = CrossPlatformInputManager.GetButtonDown("Jump");
            // The jump sound plays at most once per second, whatever the number of jump presses.
            if(m_Jump == true && isJumpSFXArmed == true){
                isJumpSFXArmed = false;
                SFXController.PlayClip(jumps_sfxs);
                Invoke("ReArmJumpSFX", 1.0f);
            }
        }

        // This runs every frame, so the hand axe's visibility follows isHoldingAxe.
        if(isHoldingAxe){
            battle_axe.SetActive(true);
        }else{
            battle_axe.SetActive(false);
        }

        // Fire1 is checked first, so if both buttons go down in one frame only the melee attack
        // runs.
        if(CrossPlatformInputManager.GetButtonDown("Fire1")){MeleeAttack();}
        else if(CrossPlatformInputManager.GetButtonDown("Fire2")){RangeAttack();}
    }


    private void FixedUpdate()
    {
        // Read the inputs.
        bool crouch = Input.GetKey(KeyCode.LeftControl);
        float h = CrossPlatformInputManager.GetAxis("Horizontal");

        // Pass all parameters to the character control script.
        if(allowed2Move == true){
            m_Character.Move(h, crouch, m_Jump );
        }
        // The jump is cleared even when movement is frozen, so a jump pressed while frozen is
        // dropped.
        m_Jump = false;
    }

    private void ReArmJumpSFX(){
        isJumpSFXArmed = true;

    }
}
