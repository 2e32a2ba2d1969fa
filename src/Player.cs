/*
 * Runs a 2D platformer player. Touch-button handlers and the D key set input flags. Update turns
 * those flags into ground checks, walking, crouching and throw attacks. FixedUpdate applies
 * variable-height jumps and picks the animation and hitbox for the current form. The integer ID
 * selects the form (0 base, 1 to 3 the dinosaurs eaten through triggers, 4 the vantruot mode), and
 * movement, attack and damage branches all key off it. Trigger contacts collect pickups, switch
 * forms, hurt or kill the player, and end the level, with hearts, level, score and item counts
 * kept in PlayerPrefs and ManagerItemBonus.Ins.LsBonus carrying a form and a weapon into the next
 * Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Rigd, Ani, the ground-check transforms, the six hitbox objects, HealthyBar and the other scene
/// references are used without null checks, so they must be assigned in the Inspector. Start
/// overwrites most state flags, so Inspector values for those do not survive into play.
/// </summary>
public class Player : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts can reach the active player as Player.Instance from their
    /// Start onward; if two players wake, the last one wins.
    /// </summary>
    public static Player Instance;
    public Crouchs crouch;
    public Attacks attacks;
    public Run run;
    /// <summary>
    /// Update sets this to jump while airborne and to none on the ground, and Move takes its
    /// airborne branch only when it is jump.
    /// </summary>
    public PlayerState State;
    public string PlayerStandAnimation;
    public Animator Ani;

    /// <summary>
    /// One ground-check point per form: GroundCheck for ID 0, GroundCheckThuong for 1,
    /// GroundCheckThu for 2, GroundCheckCat for 3 and GroundCheckVantruot for 4.
    /// </summary>
    public Transform GroundCheck;
    public Transform GroundCheckThu;
    public Transform GroundCheckCat;
    public Transform GroundCheckThuong;
    public Transform GroundCheckVantruot;
    public LayerMask LayerCheck;

    public Rigidbody2D Rigd;
    public Vector2 JumpForce;
    public Vector2 MoveForce;
    /// <summary>
    /// Current horizontal speed magnitude. MoveLeft, MoveRight and MoveVanTruot ramp it toward
    /// MaxSpeed, and hits, the ID 4 brake and EndMove put it back to 1 or 3.
    /// </summary>
    public float Speed;
    /// <summary>
    /// Rewritten by Update on every playing frame: 5 for ID 4, 4.5 for IDs 1 to 3, and 4 otherwise.
    /// </summary>
    public float MaxSpeed;
    public bool _isGround;
    [SerializeField]
    private bool _isCat;
    /// <summary>
    /// Last horizontal velocity written by the move methods. Attacks for IDs 1 and 2 and both
    /// knockback coroutines read its sign as the facing direction.
    /// </summary>
    public Vector2 _velocity;
    /// <summary>
    /// Facing scales. Attack compares transform.localScale with these to choose the spawn side, so
    /// SetChild and SetAdult keep them in step with the real scale.
    /// </summary>
    public Vector2 _scaleLeft = new Vector2(-1, 1);
    public Vector2 _scaleRight = new Vector2(1, 1);
    public bool IsChild;
    /// <summary>
    /// Many hazard branches skip damage while this is true. ChangeKL, ShowProtect, Tien and ID 3
    /// attacks turn it on.
    /// </summary>
    public bool IsProtect;
    public GameObject weapon;
    public GameObject bommer;
    public GameObject KL1bullet;
    public GameObject KL2bullet;
    public GameObject KL3bullet;
    /// <summary>
    /// Set by whichever death path fires first; the damage and death branches check it so the death
    /// coroutine is started once.
    /// </summary>
    public bool checkdie;
    /// <summary>
    /// Set by the win trigger; the "die" trigger is ignored once it is true.
    /// </summary>
    public bool checkwin;
    /// <summary>
    /// Divisor in Move's Ani.Update call that ties animation playback to horizontal speed.
    /// </summary>
    public float maxVelocity = 3;
    /// <summary>
    /// Longest time, in seconds, that Jump keeps adding upward force after leaving the ground.
    /// </summary>
    public float maxTime = 0.5f;
    /// <summary>
    /// Hit-stun flag. While true, FixedUpdate blocks jumping and Move changes no animation; the
    /// knockback coroutines clear it after 0.5 s.
    /// </summary>
    public bool vap;
    /// <summary>
    /// Set by Update only for ID 0 while down is held on the ground. It blocks jumping and walking
    /// and sends Attack into its crouched branch.
    /// </summary>
    public bool crouched = true;
    public GameObject colliders;

    /// <summary>
    /// Update starts an attack only while NumWepon is below 2; nothing in this class changes it.
    /// </summary>
    public int NumWepon; //số lượng đạn
    /// <summary>
    /// The pickup triggers keep haveWepon and haveBoomerang exclusive of each other, and Attack
    /// checks haveWepon first.
    /// </summary>
    public bool haveWepon; //khi ăn được đạn
    public bool haveBoomerang;
    /// <summary>
    /// Read from PlayerPrefs in Start with a default of 1. Levels 4, 8, 12 and 16 skip the health
    /// drain, and levels 14 to 16 enable the faster release speed in RightUp and LeftUp.
    /// </summary>
    public int level;
    public int ID;

    /// <summary>
    /// SetBox keeps at most one of these six hitbox objects active, matching the current form.
    /// </summary>
    public GameObject BoxThuong;
    public GameObject BoxRongThuong;
    public GameObject BoxRongLua;
    public GameObject BoxRongCat;
    public GameObject BoxVantruot;
    public GameObject BoxNone;

    /// <summary>
    /// True from the start of an ID 3 attack clip until fire is released. Move will not play the
    /// run clip while it is set, so the strike clip is not replaced.
    /// </summary>
    public bool IsCatAttack;
    public bool isPlaying;

    /// <summary>
    /// The first health entries of HealthyBar are shown. Update caps health at 15, TruMau lowers it
    /// over time and fruit raises it through CongMau.
    /// </summary>
    public List<GameObject> HealthyBar;
    public int health;
    public Button btnright;
    /// <summary>
    /// The boss and danboss triggers only hurt while this is true; Start clears it.
    /// </summary>
    public bool haveboss;

    /// <summary>
    /// Update resets any negative value back to 0.
    /// </summary>
    public int dem;
    public GameObject helthbar;
    public bool chamquai;
    /// <summary>
    /// True during ChangeKL's eating pause; it blocks the idle branch of Move so the eat clip is
    /// not replaced.
    /// </summary>
    public bool Eat;
    /// <summary>
    /// While true, Update forces IsProtect on every frame and ChangeKL leaves protection on after
    /// eating.
    /// </summary>
    public bool Tien;

    /// <summary>
    /// Its SpriteRenderer sorting order drops to -5 inside cat and lava triggers, returns to 5 on
    /// leaving them, and rises to 9 for death clips.
    /// </summary>
    public GameObject animator;
    public GameObject GameOver;

    void Awake()
    {
        // Awake runs before any Start, so Instance is ready when other scripts start.
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        checkwin = false;
        Tien = false;
        Eat = false;
        IsProtect = false;
        chamquai = false;
        dem = 0;
        haveboss = false;
        Speed = 1f;
        // The saved level decides health drain, release speed and the checkpoint level restored
        // after game over.
        level = PlayerPrefs.GetInt("level",1);
        isPlaying = true;
        haveWepon = false;
        haveBoomerang = false;
        checkdie = false;
        vap= false;
        crouch = Player.Crouchs.none; //ban đầu chưa cúi
        attacks = Player.Attacks.none;
        run = Player.Run.none;
        crouched = false;
        State = Player.PlayerState.stand;
        JumpForce = new Vector2(0, 1000);
        MoveForce = new Vector2(8, 0);

        // On these four levels the health bar is hidden and TruMau is never scheduled, so health
        // does not drain.
        if (level == 4 || level == 8 || level == 12 || level == 16)
        {
            helthbar.SetActive(false);
        }
        else
        {
            // First tick after 2 seconds, then every 3 seconds. With health 3 the ticks at 2 s and
            // 5 s leave 1, and the tick at 8 s takes it to 0 and starts the death.
            InvokeRepeating("TruMau", 2, 3f);
        }
        // The carried form in LsBonus[1] and the weapon in LsBonus[2] are consumed here and
        // zeroed, so they apply to one Start only.
        if (ManagerItemBonus.Ins != null)
        {
            if (ManagerItemBonus.Ins.LsBonus[1] != 0) // nếu quái vật ăn được phép thì set lại giá trị được phép bằng 0
            {
                ID = ManagerItemBonus.Ins.LsBonus[1];
                ManagerItemBonus.Ins.LsBonus[1] = 0;
                SetBox(ID);
            }

            // A value of 1 gives the thrown weapon and 2 the boomerang; any other value gives
            // neither.
            if (ManagerItemBonus.Ins.LsBonus[2] == 1)
            {
                ManagerItemBonus.Ins.LsBonus[2] = 0;
                haveWepon = true;
            }
            else if (ManagerItemBonus.Ins.LsBonus[2] == 2)
            {
                ManagerItemBonus.Ins.LsBonus[2] = 0;
                haveBoomerang = true;
            }
        }

        // All input flags start cleared; the button handlers below set and clear them.
        right = false;
        left = false;
        down = false;
        jump = false;
        fire = false;
    }

    /// <summary>
    /// Latched by the UI handlers below and read by Update and FixedUpdate, so a held button keeps
    /// acting until its Up handler runs.
    /// </summary>
    bool right;
    bool left;
    bool down;
    bool jump;
    bool fire;
    public void RightDown()
    {
        right = true;
    }

    /// <summary>
    /// On release while grounded and playing, the whole velocity is replaced, vertical part
    /// included: 0.5 to the right normally, or 3 on levels 14 to 16 unless ID is 1.
    /// </summary>
    public void RightUp()
    {
        if (isPlaying == true)
        {
            if (_isGround == true)
            {
                if (level == 14 || level == 15 || level == 16) //điều kiện chạy nhanh chỉ ở màn cuối
                {
                    if (ID != 1) //vì quái vật rồng thường chạy nhanh hơn bt
                    {
                        Rigd.velocity = new Vector2(3, 0);
                    }
                    else
                    {
                        Rigd.velocity = new Vector2(0.5f, 0);
                    }
                    }
                else
                {
                    Rigd.velocity = new Vector2(0.5f, 0);
                }
            }
        }
        // Cleared whatever the state, so releasing while paused or airborne still stops the walk.
        right = false;
    }

    public void LeftDown()
    {
        left = true;
    }

    /// <summary>
    /// Mirror of RightUp with negative speeds: -0.5, or -3 on levels 14 to 16 for any ID except 1.
    /// </summary>
    public void LeftUp()
    {
        if (isPlaying == true)
        {
            if (_isGround == true)
            {
                if (level == 14 || level == 15 || level == 16) //điều kiện chạy nhanh chỉ ở màn cuối
                {
                    if (ID != 1) //vì quái vật rồng thường chạy nhanh hơn bt
                    {
                        Rigd.velocity = new Vector2(-3, 0);
                    }
                    else
                    {
                        Rigd.velocity = new Vector2(-0.5f, 0);
                    }
                }
                else
                {
                    Rigd.velocity = new Vector2(-0.5f, 0);
                }
            }
        }
        left = false;
    }

    public void DownDown()
    {
        down = true;
    }

    public void DownUp()
    {
        down = false;
    }

    public void JumpDown()
    {
        // The sound plays on every press, even when Jump later refuses because canjump is false,
        // the player is crouched or vap is set.
        ManagerSound.Instance.PlaySoundEffect(Sounds.jump);
        jump = true;
    }

    public void JumpUp()
    {
        // Clearing canjump ends the held boost in Jump. Update re-arms it on the next grounded
        // frame.
        jump = false;
        canjump = false;
    }

    public void AttackDown()
    {
        fire = true;
    }

    public void AttackUp()
    {
        fire = false;
    }

    void Update()
    {
        // Tien keeps the shield up every frame, overriding anything that clears IsProtect.
        if (Tien == true)
        {
            IsProtect = true;
        }
        // Each form casts a 0.2 by 0.15 box, rotated 0.3 degrees, at its own ground-check point
        // against LayerCheck. An ID above 4 leaves _isGround at its last value.
        if (ID == 0)
        {
            _isGround = Physics2D.BoxCast(GroundCheck.position, new Vector2(0.2f, 0.15f), 0.3f, Vector2.zero, 1f, LayerCheck); // layer cái đất, checkbox, float khoảng cách sait số, 
        }
        else if (ID == 1)
        {
            _isGround = Physics2D.BoxCast(GroundCheckThuong.position, new Vector2(0.2f, 0.15f), 0.3f, Vector2.zero, 1f, LayerCheck); // layer cái đất, checkbox, float khoảng cách sait số, 
        }
        else if (ID == 2)
        {
            _isGround = Physics2D.BoxCast(GroundCheckThu.position, new Vector2(0.2f, 0.15f), 0.3f, Vector2.zero, 1f, LayerCheck); // layer cái đất, checkbox, float khoảng cách sait số, 
        }
        else if (ID == 3)
        {
            _isGround = Physics2D.BoxCast(GroundCheckCat.position, new Vector2(0.2f, 0.15f), 0.3f, Vector2.zero, 1f, LayerCheck); // layer cái đất, checkbox, float khoảng cách sait số, 
        }
        else if (ID == 4)
        {
            _isGround = Physics2D.BoxCast(GroundCheckVantruot.position, new Vector2(0.2f, 0.15f), 0.3f, Vector2.zero, 1f, LayerCheck); // layer cái đất, checkbox, float khoảng cách sait số, 
        }

        // CongMau can push health above 15. The cap applies on the next frame, after SetHealthyBar
        // has already drawn the larger value.
        if (health > 15)
        {
            health = 15;
        }
        if (isPlaying == true)
        {
            // For ID 4, holding left does not move the player. It sets run to phanh, which Move
            // maps to the brake clip, and fixes Speed at 3.
            if (left == true)
            {
                if (ID != 4) //id khác vảy trượt
                {
                    MoveLeft();
                    run = Run.run1;
                }
                else
                {
                    run = Run.phanh;
                    Speed = 3f; //giảm độ khó của frame change
                }
            }
            else if (left == false)
            {
                run = Run.none;
            }

            // run is set to none only when neither button is held, so holding either one keeps
            // run1.
            if (right == true)
            {
                if (ID != 4)
                {
                    MoveRight();
                    run = Run.run1;
                }
            }
            else if (right == false && left == false)
            {
                run = Run.none;
            }

            // Only ID 0 crouches, and only on the ground outside an attack. Releasing down clears
            // crouched at once, even in the air.
            if (down == true)
            {
                if (ID == 0)
                {
                    if (crouch != Crouchs.nam1 && attacks == Attacks.none)
                    {
                        if (_isGround == true)
                        {
                            crouch = Crouchs.nam1;
                            crouched = true;
                            Crouch(); // animator
                        }
                    }
                }
            }
            else if (down == false)
            {
                if (ID == 0)
                {
                    crouch = Crouchs.none;
                    crouched = false;
                }
            }

            //Tấn công------------------------------------------------------//
            if (fire == true)
            {
                // A throw starts only while no throw is running (attacks is not nem1). NemBua
                // clears fire after 0.5 s, so holding the button gives one throw per press.
                if (NumWepon < 2)
                {
                    if (attacks != Attacks.nem1)
                    {
                        // The animator bool depends on state: attackjump in the air, attackrun
                        // while run is not none, and attackstand otherwise.
                        if (_isGround == false)
                        {
                            Ani.SetBool("attackjump", true);
                        }
                        else if (run != Run.none)
                        {
                            Ani.SetBool("attackrun", true);
                        }
                        else
                        {
                            Ani.SetBool("attackstand", true);
                        }

                        attacks = Attacks.nem1;
                        StartCoroutine(NemBua());
                    }
                }
            }
            else if (fire == false)
            {
                // Releasing fire clears the three attack bools and attacks for every form but ID
                // 3. For ID 3 only IsCatAttack is cleared, and NemBua restores the rest after its
                // 0.5 s.
                if (ID != 3)
                {
                    Ani.SetBool("attackjump", false);
                    Ani.SetBool("attackrun", false);
                    Ani.SetBool("attackstand", false);
                    attacks = Attacks.none;
                }
                else
                {
                    IsCatAttack = false;
                }
                
            }
            //-----------------------------------------------------------//

            if (_isCat == true)
            {
                // Scaling by Time.deltaTime and dividing by 3 gives about a third of a unit per
                // second at any frame rate.
                transform.position += (Vector3)Vector2.down * Time.deltaTime / 3; //time.deltatime khung hình phụ thuộc vào công nghệ của từng loại điện thoại
            }

            // ID 4 also auto-runs right every playing frame through MoveVanTruot, with no input
            // needed.
            if (ID == 4) //vảy trượt
            {
                MaxSpeed = 5f;
                MoveVanTruot();
            }
            else if(ID == 1 || ID == 2 || ID == 3)
            {
                MaxSpeed = 4.5f;
            }
            else
            {
                MaxSpeed = 4f;
            }
        }

        // Gravity scale is 0 while grounded and 3.5 in the air. After checkdie is set, the death
        // coroutines own gravityScale, so it is not touched here. canjump is re-armed on every
        // grounded frame.
        if (_isGround == true)
        {
            if (checkdie == false)
            {
                Rigd.gravityScale = 0;
            }
            State = PlayerState.none;
            canjump = true;
        }
        else
        {
            State = PlayerState.jump;
            if (checkdie == false)
            {
                Rigd.gravityScale = 3.5f;
            }
        }
        if (dem<0)
        {
            dem = 0;
        }
    }

    /// <summary>
    /// Removes one health point per call. The call that takes health from 1 or less starts the
    /// death, guarded by checkdie. Later calls keep decrementing but cannot start a second death.
    /// </summary>
    public void TruMau()
    {

        if (health > 1)
        {
            health -= 1;
        }
        else
        {
            health -= 1;
            if (checkdie == false)
            {
                checkdie = true;
                StartCoroutine(PlayerDieEnemy());
            }
        }
        SetHealthyBar();
    }

    /// <summary>
    /// Adds num with no cap and redraws the bar; Update clamps to 15 afterwards.
    /// </summary>
    public void CongMau(int num)
    {
        health += num;
        SetHealthyBar();
    }

    /// <summary>
    /// Shows entries below index health and hides the rest. With health 3 and five entries, indexes
    /// 0 to 2 show. Zero or negative health hides all entries.
    /// </summary>
    public void SetHealthyBar()
    {
        for (int i = 0; i < HealthyBar.Count; i++)
        {
            if (i < health)
            {
                HealthyBar[i].gameObject.SetActive(true);
            }
            else
            {
                HealthyBar[i].gameObject.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Runs one attack. Attack spawns or enables the projectile at once, then after 0.5 seconds
    /// fire and attacks are cleared so Update can start another. For ID 3, SetBox(5) swaps to
    /// BoxNone during the strike. Afterwards KL3bullet is hidden, protection drops and BoxRongCat
    /// returns.
    /// </summary>
    public IEnumerator NemBua()
    {
        Attack();
        if (ID==3)
        {
            SetBox(5);
        }
        yield return new WaitForSeconds(0.5f);
        fire = false;
        attacks = Attacks.none;
        if (ID==3)
        {
            KL3bullet.SetActive(false);
            IsProtect = false;
            SetBox(3);
        }
    }

    /// <summary>
    /// This class assigns only some of these values: nam1 and none, nem1 and none, all three Run
    /// values, and jump, stand and none of PlayerState.
    /// </summary>
    public enum Crouchs { nam1, nam2, none };
    public enum Attacks { nem1, nem2, none };
    public enum Run { run1, none, phanh }
    public enum PlayerState { jump, walk, run, stand, crouch, none };

    Vector2 _camOldPos;

    /// <summary>
    /// Jump runs from the touch flag and again from the D key, so both can push in the same step.
    /// Move is called every physics step whether or not isPlaying is set.
    /// </summary>
    void FixedUpdate()
    {
        if (isPlaying == true)
        {
            if (jump == true && vap == false && crouched == false && checkdie == false)
            {
                Jump();
            }
            if (Input.GetKey(KeyCode.D))
            {
                if (vap == false)
                {
                    if (crouched == false && checkdie == false)
                    {
                        Jump();
                    }
                }
            }
            else if (Input.GetKeyUp(KeyCode.D))
            {
                // Releasing D clears canjump, ending the held boost the same way JumpUp does.
                if (vap == false)
                {
                    canjump = false;
                }
            }

        }
        Move();
    }


    public void EndMove()
    {
        // Resets Speed to 1 so the next walk ramps up from the start.
        Speed = 1;
    }

    /// <summary>
    /// Each physics step picks the per-form clip and active hitbox, in priority order: rising jump,
    /// running, braking, then idle. While airborne and falling the first condition still matches,
    /// so no later branch runs and the current clip continues.
    /// </summary>
    void Move()
    {
        if (_isGround == false && crouched == false && attacks == Attacks.none && checkdie == false && vap == false && State== PlayerState.jump)
        {
            if (Rigd.velocity.y > 0.01f)
            {
                if (ID == 0)
                {
                    SetBox(0);
                    Ani.Play("jump");
                }
                else if (ID == 1)
                {
                    SetBox(1);
                    Ani.Play("dinosaur_thuongjump");
                }
                else if (ID == 2)
                {
                    SetBox(2);
                    Ani.Play("dinosaur_firejump");
                }
                else if (ID == 3)
                {
                    SetBox(3);
                    Ani.Play("dinosaur_catjump");
                }
                else if (ID == 4)
                {
                    SetBox(4);
                    Ani.Play("vantruot");
                }
            }
        }
        else if (Mathf.Abs(Rigd.velocity.x) >= 0.01f && isDrift == false && crouched == false && attacks == Attacks.none && run == Run.run1 && checkdie == false && vap==false && IsCatAttack == false)
        {
            if (ID == 0)
            {
                SetBox(0);
                Ani.Play("run");
            }
            else if (ID == 1)
            {
                SetBox(1);
                Ani.Play("dinosaur_thuong");
            }
            else if (ID == 2)
            {
                SetBox(2);
                Ani.Play("dinosaur_fire");
            }
            else if (ID == 3)
            {
                SetBox(3);
                Ani.Play("dinosaur_cat");
            }
            else if (ID == 4)
            {
                SetBox(4);
                Ani.Play("vantruot");
            }
        }
        else if (run == Run.phanh)
        {
            // Only ID 4 sets run to phanh, so other forms play nothing new here.
            if (ID == 4)
            {
                Ani.Play("phanhvantruot");
            }
        }
        else if (isDrift == false && crouched == false && attacks == Attacks.none && run == Run.none && checkdie == false && vap == false && Eat==false)
        {
            if (ID == 0)
            {
                SetBox(0);
                Ani.Play("stand");
            }
            else if (ID == 1)
            {
                SetBox(1);
                Ani.Play("dinosaur_thuong");
            }
            else if (ID == 2)
            {
                SetBox(2);
                Ani.Play("dinosaur_fire");
            }
            else if (ID == 3)
            {
                SetBox(3);
                Ani.Play("dinosaur_cat");
            }
            else if (ID == 4)
            {
                SetBox(4);
                Ani.Play("vantruot");
            }

        }
        
        // Advances the Animator by |deltaTime·vx/maxVelocity| seconds. In FixedUpdate
        // Time.deltaTime is the fixed step, so at vx 3 with maxVelocity 3 the animator gets one
        // step's worth of time, at 1.5 half of it, and at rest none.
        Ani.Update(Mathf.Abs(Time.deltaTime * Rigd.velocity.x / maxVelocity));
    }

    /// <summary>
    /// Values 0 to 4 show the hitbox of that form and hide the others. 5 shows only BoxNone, and 6
    /// hides all six. Any other value shows BoxThuong and hides two boxes, leaving BoxRongThuong,
    /// BoxVantruot and BoxNone as they were.
    /// </summary>
    public void SetBox(int _iD)
    {
        switch (_iD)
        {
            case 0:
                BoxThuong.SetActive(true);
                BoxRongThuong.SetActive(false);
                BoxRongLua.SetActive(false);
                BoxRongCat.SetActive(false);
                BoxVantruot.SetActive(false);
                BoxNone.SetActive(false);
                break;
            case 1:
                BoxRongThuong.SetActive(true);
                BoxRongLua.SetActive(false);
                BoxThuong.SetActive(false);
                BoxRongCat.SetActive(false);
                BoxVantruot.SetActive(false);
                BoxNone.SetActive(false);
                break;
            case 2:
                BoxRongThuong.SetActive(false);
                BoxRongCat.SetActive(false);
                BoxThuong.SetActive(false);
                BoxRongLua.SetActive(true);
                BoxVantruot.SetActive(false);
                BoxNone.SetActive(false);
                break;
            case 3:
                BoxRongCat.SetActive(true);
                BoxRongThuong.SetActive(false);
                BoxThuong.SetActive(false);
                BoxRongLua.SetActive(false);
                BoxVantruot.SetActive(false);
                BoxNone.SetActive(false);
                break;
            case 4:
                BoxRongCat.SetActive(false);
                BoxRongThuong.SetActive(false);
                BoxThuong.SetActive(false);
                BoxRongLua.SetActive(false);
                BoxVantruot.SetActive(true);
                BoxNone.SetActive(false);
                break;
            case 5:
                BoxRongCat.SetActive(false);
                BoxRongThuong.SetActive(false);
                BoxThuong.SetActive(false);
                BoxRongLua.SetActive(false);
                BoxVantruot.SetActive(false);
                BoxNone.SetActive(true);
                break;
            case 6:
                BoxRongCat.SetActive(false);
                BoxRongThuong.SetActive(false);
                BoxThuong.SetActive(false);
                BoxRongLua.SetActive(false);
                BoxVantruot.SetActive(false);
                BoxNone.SetActive(false);
                break;
            default:
                BoxRongLua.SetActive(false);
                BoxRongCat.SetActive(false);
                BoxThuong.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Each push in Jump adds half of this. Start does not set it, so the Inspector value is used.
    /// </summary>
    public float jumpForce;
    /// <summary>
    /// Seconds of held-jump boost used so far, reset on each takeoff from the ground.
    /// </summary>
    public float timer;

    /// <summary>
    /// Re-armed by Update on every grounded frame, and cleared by JumpUp and by releasing D.
    /// </summary>
    public bool canjump;
    /// <summary>
    /// On the ground, Jump resets timer and gives one push of jumpForce/2, but only while upward
    /// velocity is at most 4.8, so pushes stop stacking during takeoff. In the air, each call adds
    /// another jumpForce/2 until timer reaches maxTime. With maxTime 0.5 and a 0.02 s fixed step
    /// that is up to 25 extra pushes, so holding longer jumps higher. Once the window is used up,
    /// jump is cleared.
    /// </summary>
    public void Jump()
    {
        if (canjump == true)
        {
            if (_isGround == false)
            {
                if (timer < maxTime)
                {
                    timer += Time.fixedDeltaTime;
                    Rigd.AddForce(new Vector2(0, jumpForce / 2));
                }
                else
                {
                    jump = false;
                }
            }

            if (Rigd.velocity.y <= 4.8f && _isGround == true)
            {
                timer = 0;
                Rigd.AddForce(new Vector2(0, jumpForce / 2));
            }
        }
    }


    /// <summary>
    /// While true, MoveLeft and MoveRight leave velocity alone and Move skips its running and idle
    /// clips, so the drift clip plays through.
    /// </summary>
    public bool isDrift;
    void StartDrift()
    {
        isDrift = true;
        // Drift lasts 0.3 seconds of scaled time.
        Invoke("CancelDrift", 0.3f);
    }

    void CancelDrift()
    {
        isDrift = false;
    }

    public void MoveLeft()
    {
        if (transform.position.x > Camera.main.transform.position.x - 5)
        {
            // If the player is still moving right faster than 2 on the ground, ID 0 drifts instead
            // of turning. Other forms do nothing in this step and keep their velocity.
            if (Rigd.velocity.x > 2 && _isGround == true && checkdie == false)
            {
                if (ID == 0)
                {
                    SetBox(0);
                    Ani.Play("drift");
                    StartDrift();
                }
            }
            else
            {
                if (isDrift == false && crouched == false && checkdie == false)
                {
                    transform.localScale = _scaleLeft;
                    // Speed grows by 4 per second while below MaxSpeed, so going from 1 to 4 takes
                    // about 0.75 s; the last step can go slightly past the cap.
                    if (Speed < MaxSpeed)
                    {
                        Speed += Time.deltaTime * 4;
                    }
                    // Only x is replaced, so vertical velocity from jumping or gravity is kept.
                    // _velocity holds the result for attack direction.
                    _velocity = Rigd.velocity;
                    _velocity.x = -Speed;
                    Rigd.velocity = _velocity;
                }
                else if (crouched == true)
                {
                    transform.localScale = _scaleLeft;
                }
            }
        }
    }

    /// <summary>
    /// Mirror of MoveLeft. The bound is 5 units right of the camera, and drifting starts when
    /// moving left faster than 2.
    /// </summary>
    public void MoveRight()
    {
        if (transform.position.x < Camera.main.transform.position.x + 5)
        {
            if (Rigd.velocity.x < -2 && _isGround == true && checkdie == false)
            {
                if (ID == 0)
                {
                    SetBox(0);
                    Ani.Play("drift");
                    StartDrift();
                }
            }
            else
            {
                if (isDrift == false && crouched == false && checkdie == false)
                {
                    transform.localScale = _scaleRight;
                    if (Speed < MaxSpeed)
                    {
                        Speed += Time.deltaTime * 4;
                    }
                    _velocity = Rigd.velocity;
                    _velocity.x = Speed;
                    Rigd.velocity = _velocity;
                }
                else if (crouched == true)
                {
                    transform.localScale = _scaleRight;
                }
            }
        }
    }

    /// <summary>
    /// Called every playing frame for ID 4. It always faces right and ramps Speed toward MaxSpeed
    /// 5, so this form runs right without input.
    /// </summary>
    public void MoveVanTruot()
    {
        transform.localScale = _scaleRight;
        if (Speed < MaxSpeed)
        {
            Speed += Time.deltaTime * 4;
        }
        _velocity = Rigd.velocity;
        _velocity.x = Speed;
        Rigd.velocity = _velocity;
    }

    /// <summary>
    /// Only ID 0 has a crouch clip; Update calls this on the frame the crouch begins.
    /// </summary>
    public void Crouch()
    {
            if (_isGround == true && crouched == true && checkdie == false)
            {
            if (ID == 0)
            {
                SetBox(0);
                Ani.Play("crouch1");
            }
        }
    }

    /// <summary>
    /// Spawns the form's projectile, with different offsets and clips for the crouched and standing
    /// branches. IDs 0 and 4 choose the side by comparing localScale with the facing vectors, and
    /// ID 4 fires only when facing right. IDs 1 and 2 choose the side from the sign of _velocity.x.
    /// ID 3 spawns nothing and instead enables KL3bullet, which NemBua hides again.
    /// </summary>
    public void Attack()
    {
        if (crouched == true && checkdie == false)
        {
            if (ID == 0)
            {
                if (haveWepon == true)
                {
                    ManagerSound.Instance.PlaySoundEffect(Sounds.fire);
                    // Equality holds only when the scale exactly matches a facing vector; any
                    // other scale spawns nothing but still plays the clip.
                    if (new Vector2(transform.localScale.x, transform.localScale.y) == _scaleRight)
                    {
                        Instantiate(weapon, transform.position + new Vector3(0.3f, 0, 0), transform.rotation);
                    }
                    else if (new Vector2(transform.localScale.x, transform.localScale.y) == _scaleLeft)
                    {
                        Instantiate(weapon, transform.position + new Vector3(-0.3f, 0, 0), transform.rotation);
                    }
                    SetBox(0);
                    Ani.Play("attack");
                }
                else if (haveBoomerang == true)
                {
                    ManagerSound.Instance.PlaySoundEffect(Sounds.fire);
                    if (new Vector2(transform.localScale.x, transform.localScale.y) == _scaleRight)
                    {
                        Instantiate(bommer, transform.position + new Vector3(0.3f, -0.3f, 0), transform.rotation);
                    }
                    else if (new Vector2(transform.localScale.x, transform.localScale.y) == _scaleLeft)
                    {
                        Instantiate(bommer, transform.position + new Vector3(-0.6f, -0.3f, 0), transform.rotation);
                    }
                    SetBox(0);
                    Ani.Play("attack");
                }
            }
            else if (ID == 1)
            {
                // Crouched, a stored x velocity between -0.01 and 0.01 spawns nothing. The
                // standing branch treats 0 as facing right.
                if (_velocity.x >= 0.01f)
                {
                    Instantiate(KL1bullet, transform.position + new Vector3(0.3f, -0.3f, 0), transform.rotation);
                }
                else if (_velocity.x <= -0.01f)
                {
                    Instantiate(KL1bullet, transform.position + new Vector3(-0.3f, -0.3f, 0), transform.rotation);
                }
                Ani.Play("dinosaur_thuongattack");
            }
            else if (ID == 2)
            {
                if (_velocity.x >= 0.01f)
                {
                    Instantiate(KL2bullet, transform.position + new Vector3(0.3f, -0.3f, 0), transform.rotation);
                }
                else if (_velocity.x <= -0.01f)
                {
                    Instantiate(KL2bullet, transform.position + new Vector3(-0.3f, -0.3f, 0), transform.rotation);
                }
                Ani.Play("dinosaur_fireattack");
            }
            else if (ID == 3)
            {
                KL3bullet.SetActive(true);
                if (IsCatAttack == false)
                {
                    IsCatAttack = true;
                    Ani.Play("dinosaur_catattack");
                }
            }
            else if (ID == 4)
            {
                if (haveWepon == true)
                {
                    ManagerSound.Instance.PlaySoundEffect(Sounds.fire);
                    if (new Vector2(transform.localScale.x, transform.localScale.y) == _scaleRight)
                    {
                        Instantiate(weapon, transform.position + new Vector3(0.3f, 0.3f, 0), transform.rotation);
                    }
                    SetBox(4);
                }
                else if (haveBoomerang == true)
                {
                    ManagerSound.Instance.PlaySoundEffect(Sounds.fire);
                    if (new Vector2(transform.localScale.x, transform.localScale.y) == _scaleRight)
                    {
                        Instantiate(bommer, transform.position + new Vector3(0.3f, 0.3f, 0), transform.rotation);
                    }
                    SetBox(4);
                }
            }
        }
        else if (crouched == false && checkdie == false)
        {
            if (ID == 0)
            {
                if (haveWepon == true)
                {
                    ManagerSound.Instance.PlaySoundEffect(Sounds.fire);
                    if (new Vector2(transform.localScale.x, transform.localScale.y) == _scaleRight)
                    {
                        Instantiate(weapon, transform.position + new Vector3(0.3f, 0.3f, 0), transform.rotation);
                    }
                    else if (new Vector2(transform.localScale.x, transform.localScale.y) == _scaleLeft)
                    {
                        Instantiate(weapon, transform.position + new Vector3(-0.3f, 0.3f, 0), transform.rotation);
                    }
                    SetBox(0);
                    Ani.Play("attack2");
                }
                else if (haveBoomerang == true)
                {
                    ManagerSound.Instance.PlaySoundEffect(Sounds.fire);
                    if (new Vector2(transform.localScale.x, transform.localScale.y) == _scaleRight)
                    {
                        Instantiate(bommer, transform.position + new Vector3(0.3f, 0.3f, 0), transform.rotation);
                    }
                    else if (new Vector2(transform.localScale.x, transform.localScale.y) == _scaleLeft)
                    {
                        Instantiate(bommer, transform.position + new Vector3(-0.6f, 0.3f, 0), transform.rotation);
                    }
                    SetBox(0);
                    Ani.Play("attack2");
                }
            }
            else if (ID == 1)
            {
                if (_velocity.x >= 0)
                {
                    Instantiate(KL1bullet, transform.position + new Vector3(0.3f, -0.3f, 0), transform.rotation);
                }
                else if (_velocity.x <= -0.01f)
                {
                    Instantiate(KL1bullet, transform.position + new Vector3(-0.3f, -0.3f, 0), transform.rotation);
                }
                Ani.Play("dinosaur_thuongattack");
            }
            else if (ID == 2)
            {
                if (_velocity.x >= 0)
                {
                    Instantiate(KL2bullet, transform.position + new Vector3(0.3f, -0.3f, 0), transform.rotation);
                }
                else if (_velocity.x <= -0.01f)
                {
                    Instantiate(KL2bullet, transform.position + new Vector3(-0.3f, -0.3f, 0), transform.rotation);
                }
                Ani.Play("dinosaur_fireattack");
            }
            else if (ID == 3)
            {
                // Standing ID 3 attacks also shield the player until NemBua clears IsProtect.
                IsProtect = true;
                KL3bullet.SetActive(true);
                if (IsCatAttack == false)
                {
                    IsCatAttack = true;
                    Ani.Play("dinosaur_catattack");
                }
            }
            if (ID == 4)
            {
                if (haveWepon == true)
                {
                    ManagerSound.Instance.PlaySoundEffect(Sounds.fire);
                    if (new Vector2(transform.localScale.x, transform.localScale.y) == _scaleRight)
                    {
                        Instantiate(weapon, transform.position + new Vector3(0.3f, 0.3f, 0), transform.rotation);
                    }
                    SetBox(4);
                }
                else if (haveBoomerang == true)
                {
                    ManagerSound.Instance.PlaySoundEffect(Sounds.fire);
                    if (new Vector2(transform.localScale.x, transform.localScale.y) == _scaleRight)
                    {
                        Instantiate(bommer, transform.position + new Vector3(0.3f, 0.3f, 0), transform.rotation);
                    }
                    SetBox(4);
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        // Dispatches on the other collider's tag. On most hazards ID 0 dies while other forms fall
        // back to ID 0 with a knockback. A lost form also zeroes LsBonus[1] so the next Start does
        // not restore it, and a death zeroes the carried weapon in LsBonus[2].
        switch (collider.tag)
        {
            case "wepon":
                // Picking up either item first banks the one already held into its PlayerPrefs
                // count (NumRiu or NumBoomerang), then switches to the new item.
                if (haveWepon == true)
                {
                    PlayerPrefs.SetInt("NumRiu", PlayerPrefs.GetInt("NumRiu") + 1);
                }
                else if (haveBoomerang == true)
                {
                    PlayerPrefs.SetInt("NumBoomerang", PlayerPrefs.GetInt("NumBoomerang") + 1);
                }
                haveWepon = true;
                haveBoomerang = false;
                Destroy(collider.gameObject);
                break;
            case "boomerang":
                if (haveWepon == true)
                {
                    PlayerPrefs.SetInt("NumRiu", PlayerPrefs.GetInt("NumRiu") + 1);
                }
                else if (haveBoomerang == true)
                {
                    PlayerPrefs.SetInt("NumBoomerang", PlayerPrefs.GetInt("NumBoomerang") + 1);
                }
                haveWepon = false;
                haveBoomerang = true;
                Destroy(collider.gameObject);
                break;
            case "vantruot":
                // Only the base form can take the vantruot mode.
                if (ID == 0)
                {
                    ID = 4;
                    Destroy(collider.gameObject);
                }
                break;
            case "die":
                // Guarded by checkdie and checkwin, so a second contact or a contact after winning
                // is ignored.
                if (checkdie == false && checkwin == false )
                {
                    checkdie = true;
                    ManagerAds.ShowAdmobFull();
                    StartCoroutine(PlayerDieEnemy());
                }
                break;
            case "win":
                // Health drain stops even when the player is already dead; DoWin runs only if
                // alive.
                CancelInvoke("TruMau");
                if (checkdie == false)
                {
                    checkwin = true;
                    DoWin();
                }
                break;
            case "cat": //con mèo
                // The player is drawn behind the cat, and _isCat starts the slow downward slide.
                // For ID 3 the cat's PolygonCollider2D becomes solid; other forms stop moving and
                // the collider is made a trigger.
                animator.GetComponent<SpriteRenderer>().sortingOrder = -5;

                _isCat = true;
                if (ID != 3)
                {
                    Rigd.velocity = Vector2.zero; //cho nó đứng yên lúc nhảy lên mèo
                    collider.GetComponent<PolygonCollider2D>().isTrigger = true;
                }
                else
                {
                    collider.GetComponent<PolygonCollider2D>().isTrigger = false;
                }
                break;
            case "fire": //lửa
                // Without protection, ID 0 dies and loses any carried weapon. IDs 1, 2 and 4
                // revert to ID 0 and destroy the fire object, but only when unprotected. ID 3
                // reverts even when protected, and the fire object stays.
                if (ID == 0)
                {
                    if (checkdie == false && IsProtect == false)
                    {
                        Speed = 1;
                        checkdie = true;
                        StartCoroutine(PlayerDieFire());
                        if (ManagerItemBonus.Ins != null)
                        {
                            if (ManagerItemBonus.Ins.LsBonus[2] == 1)
                            {
                                haveWepon = false;
                                ManagerItemBonus.Ins.LsBonus[2] = 0;
                            }
                            else if (ManagerItemBonus.Ins.LsBonus[2] == 2)
                            {
                                haveBoomerang = false;
                                ManagerItemBonus.Ins.LsBonus[2] = 0;
                            }
                        }
                    }
                }
                else if (ID == 1 || ID == 2 || ID == 4)
                {
                    if (IsProtect == false)
                    {
                        Speed = 1;
                        StartCoroutine(PlayerChamQuai());
                        Destroy(collider.gameObject);
                        ID = 0;
                        SetBox(0);
                        vap = true;
                        Ani.Play("vapda");
                        if (ManagerItemBonus.Ins != null)
                        {
                            if (ManagerItemBonus.Ins.LsBonus[1] != 0) // nếu quái vật ăn được phép thì set lại giá trị được phép bằng 0
                            {
                                ManagerItemBonus.Ins.LsBonus[1] = 0;
                                SetBox(0);
                            }
                        }
                    }
                }
                else if (ID == 3)
                {
                    Speed = 1;
                    StartCoroutine(PlayerChamQuai());
                    ID = 0;
                    SetBox(0);
                    vap = true;
                    Ani.Play("vapda");
                    if (ManagerItemBonus.Ins != null)
                    {
                        if (ManagerItemBonus.Ins.LsBonus[1] != 0) // nếu quái vật ăn được phép thì set lại giá trị được phép bằng 0
                        {
                            ManagerItemBonus.Ins.LsBonus[1] = 0;
                            SetBox(0);
                        }
                    }
                }
                break;
            case "apple":
                // Each fruit shows a score popup one unit above itself and heals. apple gives 30
                // and 1, banana 40 and 1, grape 50 and 2, orange 60 and 2, pineapple 70 and 3.
                ManagerSound.Instance.PlaySoundEffect(Sounds.eat);
                DataController.Instance.CreateScoreUp(collider.transform.position + new Vector3(0, 1, 0), 30);
                CongMau(1);
                collider.Recycle();
                break;
            case "banana":
                ManagerSound.Instance.PlaySoundEffect(Sounds.eat);
                DataController.Instance.CreateScoreUp(collider.transform.position + new Vector3(0, 1, 0), 40);
                CongMau(1);
                collider.Recycle();
                break;
            case "grape":
                ManagerSound.Instance.PlaySoundEffect(Sounds.eat);
                DataController.Instance.CreateScoreUp(collider.transform.position + new Vector3(0, 1, 0), 50);
                CongMau(2);
                collider.Recycle();
                break;
            case "orange":
                ManagerSound.Instance.PlaySoundEffect(Sounds.eat);
                DataController.Instance.CreateScoreUp(collider.transform.position + new Vector3(0, 1, 0), 60);
                CongMau(2);
                collider.Recycle();
                break;
            case "pineapple":
                ManagerSound.Instance.PlaySoundEffect(Sounds.eat);
                DataController.Instance.CreateScoreUp(collider.transform.position + new Vector3(0, 1, 0), 70);
                CongMau(3);
                collider.Recycle();
                break;
            case "cloudmove":
                print("123");
                // Parenting to the cloud makes the player move with it; OnTriggerExit2D undoes it.
                transform.SetParent(collider.transform);
                break;

            //---------Dragon-------//
            case "Rongthuong":

                // Eating a dinosaur first banks the current form (1, 2 or 3) into its PlayerPrefs
                // count. It then switches ID and hitbox, runs the ChangeKL pause, and records the
                // new form through SetValueBonus.
                if (ID == 1)
                {
                    PlayerPrefs.SetInt("NumKLThuong", PlayerPrefs.GetInt("NumKLThuong") + 1);
                }
                else if (ID == 2)
                {
                    PlayerPrefs.SetInt("NumKlLua", PlayerPrefs.GetInt("NumKlLua") + 1);
                }
                else if (ID == 3)
                {
                    PlayerPrefs.SetInt("NumKLCat", PlayerPrefs.GetInt("NumKLCat") + 1);
                }

                ID = 1;
                SetBox(1);
                ChangeKL(1);
                if (ManagerItemBonus.Ins != null)
                {
                    ManagerItemBonus.Ins.SetValueBonus(1);
                }
                Destroy(collider.gameObject);
                break;
            // Same flow as the case above, switching to ID 2.
            case "Ronglua":

                if (ID == 1)
                {
                    PlayerPrefs.SetInt("NumKLThuong", PlayerPrefs.GetInt("NumKLThuong") + 1);
                }
                else if (ID == 2)
                {
                    PlayerPrefs.SetInt("NumKlLua", PlayerPrefs.GetInt("NumKlLua") + 1);
                }
                else if (ID == 3)
                {
                    PlayerPrefs.SetInt("NumKLCat", PlayerPrefs.GetInt("NumKLCat") + 1);
                }

                ID = 2;
                SetBox(2);
                ChangeKL(2);
                if (ManagerItemBonus.Ins != null)
                {
                    ManagerItemBonus.Ins.SetValueBonus(2);
                }
                Destroy(collider.gameObject);
                break;
            // Same flow again, switching to ID 3.
            case "Rongcat":

                if (ID == 1)
                {
                    PlayerPrefs.SetInt("NumKLThuong", PlayerPrefs.GetInt("NumKLThuong") + 1);
                }
                else if (ID == 2)
                {
                    PlayerPrefs.SetInt("NumKlLua", PlayerPrefs.GetInt("NumKlLua") + 1);
                }
                else if (ID == 3)
                {
                    PlayerPrefs.SetInt("NumKLCat", PlayerPrefs.GetInt("NumKLCat") + 1);
                }

                ID = 3;
                SetBox(3);
                ChangeKL(3);
                if (ManagerItemBonus.Ins != null)
                {
                    ManagerItemBonus.Ins.SetValueBonus(3);
                }
                Destroy(collider.gameObject);
                break;
            //---------Attacker-------//
            case "stone":
                // Unprotected, ID 0 takes three damage and a knockback through PlayerVapDa; a drop
                // to zero or below is only acted on by the next TruMau tick. Other forms revert to
                // ID 0 and keep their health.
                if (IsProtect == false)
                {
                    if (ID == 0)
                    {
                        vap = true;
                        StartCoroutine(PlayerVapDa());
                        Ani.Play("vapda");
                    }
                    else if (ID == 1 || ID == 2 || ID == 3 || ID == 4)
                    {
                        if (IsProtect == false)
                        {
                            ID = 0;
                            SetBox(0);
                            vap = true;
                            StartCoroutine(PlayerChamQuai());
                            Ani.Play("vapda");
                            if (ManagerItemBonus.Ins != null)
                            {
                                if (ManagerItemBonus.Ins.LsBonus[1] != 0) // nếu quái vật ăn được phép thì set lại giá trị được phép bằng 0
                                {
                                    ManagerItemBonus.Ins.LsBonus[1] = 0;
                                    SetBox(0);
                                }
                            }
                        }
                    }
                }
                break;
            case "boss":
                // Speed drops to 1 on every touch, but damage applies only while haveboss is set.
                Speed = 1;
                if (haveboss == true)
                {
                    if (ID == 0)
                    {
                        if (IsProtect == false && checkdie == false)
                        {
                            checkdie = true;
                            ManagerAds.ShowAdmobFull();
                            StartCoroutine(PlayerDieEnemy());
                            if (ManagerItemBonus.Ins != null)
                            {
                                if (ManagerItemBonus.Ins.LsBonus[2] == 1)
                                {
                                    haveWepon = false;
                                    ManagerItemBonus.Ins.LsBonus[2] = 0;
                                }
                                else if (ManagerItemBonus.Ins.LsBonus[2] == 2)
                                {
                                    haveBoomerang = false;
                                    ManagerItemBonus.Ins.LsBonus[2] = 0;
                                }
                            }
                        }
                    }
                    else if (ID == 1 || ID == 2 || ID == 3 || ID == 4)
                    {
                        if (IsProtect == false)
                        {
                            ID = 0;
                            SetBox(0);
                            vap = true;
                            StartCoroutine(PlayerChamQuai());
                            Ani.Play("vapda");
                            if (ManagerItemBonus.Ins != null)
                            {
                                if (ManagerItemBonus.Ins.LsBonus[1] != 0) // nếu quái vật ăn được phép thì set lại giá trị được phép bằng 0
                                {
                                    ManagerItemBonus.Ins.LsBonus[1] = 0;
                                    SetBox(0);
                                }
                            }
                        }
                    }
                }
                break;
            // Handled exactly like the boss case.
            case "danboss":
                Speed = 1;
                if (haveboss == true)
                {
                    if (ID == 0)
                    {
                        if (IsProtect == false && checkdie == false)
                        {
                            checkdie = true;
                            ManagerAds.ShowAdmobFull();
                            StartCoroutine(PlayerDieEnemy());
                            if (ManagerItemBonus.Ins != null)
                            {
                                if (ManagerItemBonus.Ins.LsBonus[2] == 1)
                                {
                                    haveWepon = false;
                                    ManagerItemBonus.Ins.LsBonus[2] = 0;
                                }
                                else if (ManagerItemBonus.Ins.LsBonus[2] == 2)
                                {
                                    haveBoomerang = false;
                                    ManagerItemBonus.Ins.LsBonus[2] = 0;
                                }
                            }
                        }
                    }
                    else if (ID == 1 || ID == 2 || ID == 3 || ID == 4)
                    {
                        if (IsProtect == false)
                        {
                            ID = 0;
                            SetBox(0);
                            vap = true;
                            StartCoroutine(PlayerChamQuai());
                            Ani.Play("vapda");
                            if (ManagerItemBonus.Ins != null)
                            {
                                if (ManagerItemBonus.Ins.LsBonus[1] != 0) // nếu quái vật ăn được phép thì set lại giá trị được phép bằng 0
                                {
                                    ManagerItemBonus.Ins.LsBonus[1] = 0;
                                    SetBox(0);
                                }
                            }
                        }
                    }
                }
                break;

            //---------Environment-------//
            case "Lava":
                // ID 2 is in neither branch, so the fire form only gets the drawing-order change.
                // Unprotected, ID 0 dies, and IDs 1, 3 and 4 revert to ID 0.
                animator.GetComponent<SpriteRenderer>().sortingOrder = -5;
                if (ID == 0)
                {
                    if (IsProtect == false && checkdie == false)
                    {
                        checkdie = true;
                        ManagerAds.ShowAdmobFull();
                        StartCoroutine(PlayerDieEnemy());
                        if (ManagerItemBonus.Ins != null)
                        {
                            if (ManagerItemBonus.Ins.LsBonus[2] == 1)
                            {
                                haveWepon = false;
                                ManagerItemBonus.Ins.LsBonus[2] = 0;
                            }
                            else if (ManagerItemBonus.Ins.LsBonus[2] == 2)
                            {
                                haveBoomerang = false;
                                ManagerItemBonus.Ins.LsBonus[2] = 0;
                            }
                        }
                    }
                }
                else if (ID == 1 || ID == 3 || ID == 4)
                {
                    if (IsProtect == false)
                    {
                        ID = 0;
                        SetBox(0);
                        vap = true;
                        StartCoroutine(PlayerChamQuai());
                        Ani.Play("vapda");
                        if (ManagerItemBonus.Ins != null)
                        {
                            if (ManagerItemBonus.Ins.LsBonus[1] != 0) // nếu quái vật ăn được phép thì set lại giá trị được phép bằng 0
                            {
                                ManagerItemBonus.Ins.LsBonus[1] = 0;
                                SetBox(0);
                            }
                        }
                    }
                }
                break;
            default:
                // Any tag containing "Monster" hurts only when unprotected and when this object is
                // tagged Player. Forms other than 0 destroy the monster as they revert.
                if (collider.tag.Contains("Monster") == true && IsProtect == false && tag == "Player")
                {
                    Speed = 1;
                    if (ID == 0)
                    {
                        if (IsProtect == false && checkdie == false)
                        {

                            checkdie = true;
                            ManagerAds.ShowAdmobFull();
                            StartCoroutine(PlayerDieEnemy());
                            if (ManagerItemBonus.Ins != null)
                            {
                                if (ManagerItemBonus.Ins.LsBonus[2] == 1)
                                {
                                    haveWepon = false;
                                    ManagerItemBonus.Ins.LsBonus[2] = 0;
                                }
                                else if (ManagerItemBonus.Ins.LsBonus[2] == 2)
                                {
                                    haveBoomerang = false;
                                    ManagerItemBonus.Ins.LsBonus[2] = 0;
                                }
                            }

                        }
                    }
                    else if (ID == 1 || ID == 2 || ID == 3 || ID == 4)
                    {
                        if (IsProtect == false)
                        {
                            Destroy(collider.gameObject);
                            ID = 0;
                            SetBox(0);
                            vap = true;
                            StartCoroutine(PlayerChamQuai());
                            Ani.Play("vapda");
                            if (ManagerItemBonus.Ins != null)
                            {
                                if (ManagerItemBonus.Ins.LsBonus[1] != 0) // nếu quái vật ăn được phép thì set lại giá trị được phép bằng 0
                                {
                                    ManagerItemBonus.Ins.LsBonus[1] = 0;
                                    SetBox(0);
                                }
                            }
                        }
                    }
                }
                break;
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        // Exits are ignored once the player is dead.
        if (checkdie == false)
        {
            if (collider.tag == "cat")
            {
                animator.GetComponent<SpriteRenderer>().sortingOrder = 5;

                // Leaving the cat upward clears _isCat. Leaving it while falling kills the player
                // and disables the cat's collider. A vertical velocity of exactly 0 does neither.
                if (Rigd.velocity.y > 0)
                {
                    _isCat = false;
                }
                else if (Rigd.velocity.y < 0)
                {
                    checkdie = true;
                    StartCoroutine(PlayerDieEnemy());
                    collider.GetComponent<PolygonCollider2D>().enabled = false;
                    if (ID == 0 || ID == 1 || ID == 2 || ID == 4)
                    {
                        if (checkdie == false)
                        {
                            checkdie = true;
                            StartCoroutine(PlayerDieEnemy());
                            if (ManagerItemBonus.Ins != null)
                            {
                                if (ManagerItemBonus.Ins.LsBonus[1] != 0) // nếu quái vật ăn được phép thì set lại giá trị được phép bằng 0
                                {
                                    ManagerItemBonus.Ins.LsBonus[1] = 0;
                                    SetBox(0);
                                }
                                if (ManagerItemBonus.Ins.LsBonus[2] == 1)
                                {
                                    haveWepon = false;
                                    ManagerItemBonus.Ins.LsBonus[2] = 0;
                                }
                                else if (ManagerItemBonus.Ins.LsBonus[2] == 2)
                                {
                                    haveBoomerang = false;
                                    ManagerItemBonus.Ins.LsBonus[2] = 0;
                                }
                            }
                        }
                    }

                }
            }
            else if (collider.tag == "Lava")
            {
                // Only a rising exit restores the drawing order; leaving downward keeps the player
                // behind the lava.
                if (Rigd.velocity.y > 0)
                {
                    animator.GetComponent<SpriteRenderer>().sortingOrder = 5;
                }
            }
            else if (collider.tag == "cloudmove") //mây bay
            {
                // Unparenting stops the player following the cloud.
                print("123");
                transform.SetParent(null);
            }
        }
    }

    /// <summary>
    /// Freezes play for the eat clip. It lifts the player 0.3 units, sets Time.timeScale to 0,
    /// stops input and motion, and shields the player. The callback given to
    /// RunOnBackground.WaitForRealTime with 2 then restores timeScale, input and the form's clip,
    /// and keeps the shield if Tien is set.
    /// </summary>
    void ChangeKL(int id) //khi ăn các khủng long
    {
        transform.position = transform.position + new Vector3(0, 0.3f);
        // While timeScale is 0, this class's WaitForSeconds and Invoke timers stop advancing,
        // TruMau's repeating call included.
        Time.timeScale = 0;
        isPlaying = false;
        Rigd.velocity = new Vector2(0, 0);
        Rigd.gravityScale = 0;
        IsProtect = true;
        Eat = true;
        ManagerSound.Instance.PlaySoundEffect(Sounds.eatKl);
        if (id == 1)
        {
            Ani.Play("EatKLT");
        }
        else if (id == 2)
        {
            Ani.Play("EatKLL");
        }
        else if (id == 3)
        {
            Ani.Play("EatKLC");
        }
        StartCoroutine(RunOnBackground.WaitForRealTime(2, () =>
        {
            Time.timeScale = 1;
            Eat = false;
            isPlaying = true;
            if (Tien == false)
            {
                IsProtect = false;
            }

            if (id == 1)
            {
                Ani.Play("dinosaur_thuong");
            }
            else if (id == 2)
            {
                Ani.Play("dinosaur_fire");
            }
            else if (id == 3)
            {
                Ani.Play("dinosaur_cat");
            }
        }));
    }

    /// <summary>
    /// Banks the held weapon and the current form 1 to 3 into PlayerPrefs; IDs 0 and 4 bank no
    /// form. It then saves the score from MenuController.Instance.score, stops input and starts the
    /// exit walk.
    /// </summary>
    void DoWin()
    {
        if (haveWepon == true)
        {
            PlayerPrefs.SetInt("NumRiu", PlayerPrefs.GetInt("NumRiu") + 1);
        }
        else if (haveBoomerang == true)
        {
            PlayerPrefs.SetInt("NumBoomerang", PlayerPrefs.GetInt("NumBoomerang") + 1);
        }

        if (ID == 0)
        {
            Ani.Play("run");
        }
        else if (ID == 1)
        {
            PlayerPrefs.SetInt("NumKLThuong", PlayerPrefs.GetInt("NumKLThuong") + 1);
            Ani.Play("dinosaur_thuong");
        }
        else if (ID == 2)
        {
            PlayerPrefs.SetInt("NumKlLua", PlayerPrefs.GetInt("NumKlLua") + 1);
            Ani.Play("dinosaur_fire");
        }
        else if (ID == 3)
        {
            PlayerPrefs.SetInt("NumKLCat", PlayerPrefs.GetInt("NumKLCat") + 1);
            Ani.Play("dinosaur_cat");
        }
        isPlaying = false;
        ManagerAds.ShowAdmobFull();
        PlayerPrefs.SetInt("score", MenuController.Instance.score);

        // Started by name, with a target 10 units to the right.
        StartCoroutine(nameof(MoveToFinish), transform.position + Vector3.right * 10);
    }

    /// <summary>
    /// Moves toward the target at 2 units per second for about 2 seconds, covering roughly 4 of the
    /// 10 units. It then stores level + 1 and loads the Map scene.
    /// </summary>
    IEnumerator MoveToFinish(Vector3 target)
    {
        float time = 0;

        while (time < 2)
        {
            transform.position = Vector3.MoveTowards(transform.position, target, Time.deltaTime * 2);
            yield return new WaitForSeconds(Time.deltaTime);
            time += Time.deltaTime;
        }

        PlayerPrefs.SetInt("level", level + 1);
        SceneManager.LoadScene("Map");
        yield break;
    }

    /// <summary>
    /// Costs 3 health, zeroes velocity and pushes the player 300 sideways along its last direction.
    /// The upward push is 450 when grounded (gravity 0) and 350 when airborne. After 0.5 s vap
    /// clears.
    /// </summary>
    IEnumerator PlayerVapDa()
    {
        health -= 3;
        SetHealthyBar();
        Rigd.velocity = new Vector2(0, 0);
        Ani.Play("vapda");
        // An x velocity of 0 counts as moving right.
        if (_velocity.x >= 0)
        {
            if (Rigd.gravityScale == 0)
            {
                Rigd.AddForce(new Vector2(300, 450));
            }
            else if (Rigd.gravityScale > 0)
            {
                Rigd.AddForce(new Vector2(300, 350));
            }
        }
        else if (_velocity.x < 0)
        {
            if (Rigd.gravityScale == 0)
            {
                Rigd.AddForce(new Vector2(-300, 450));
            }
            else if (Rigd.gravityScale > 0)
            {
                Rigd.AddForce(new Vector2(-300, 350));
            }
        }
        yield return new WaitForSeconds(0.5f);
        vap = false;
    }
    /// <summary>
    /// Same knockback with no health cost and a 250 upward push when airborne. It ends with Speed
    /// at 3, so walking resumes above the starting speed of 1.
    /// </summary>
    IEnumerator PlayerChamQuai()
    {
        Rigd.velocity = new Vector2(0, 0);
        Ani.Play("vapda");
        if (_velocity.x >= 0)
        {
            if (Rigd.gravityScale == 0)
            {
                Rigd.AddForce(new Vector2(300, 450));
            }
            else if (Rigd.gravityScale > 0)
            {
                Rigd.AddForce(new Vector2(300, 250));
            }
        }
        else if (_velocity.x <= -0.01f)
        {
            if (Rigd.gravityScale == 0)
            {
                Rigd.AddForce(new Vector2(-300, 450));
            }
            else if (Rigd.gravityScale > 0)
            {
                Rigd.AddForce(new Vector2(-300, 250));
            }
        }
        yield return new WaitForSeconds(0.5f);
        vap = false;
        Speed = 3;
    }

    /// <summary>
    /// Stops input, draws the player on top (order 9), freezes motion and uses DOTween to rise 1
    /// unit over 0.35 s. BoxThuong's colliders are disabled, so when gravity 3 returns at 1 s the
    /// body drops without them. One heart is spent (default 3), and 2 s later Map reloads while
    /// hearts remain.
    /// </summary>
    IEnumerator PlayerDieFire()
    {
        isPlaying = false;
        animator.GetComponent<SpriteRenderer>().sortingOrder = 9;
        Ani.Play("playerdie_fire");
        Rigd.gravityScale = 0;
        Rigd.velocity = new Vector2(0, 0);
        transform.DOMove(new Vector2(transform.position.x, transform.position.y + 1), 0.35f);
        BoxThuong.GetComponentInChildren<CircleCollider2D>().enabled = false;
        BoxThuong.GetComponent<BoxCollider2D>().enabled = false;
        yield return new WaitForSeconds(1f);
        Rigd.gravityScale = 3;
        PlayerPrefs.SetInt("heart", PlayerPrefs.GetInt("heart", 3) - 1);
        yield return new WaitForSeconds(2f);
        ManagerAds.ShowAdmobFull();
        if (PlayerPrefs.GetInt("heart", 3) > 0)
        {
            SceneManager.LoadScene("Map");
            ManagerAds.ShowAdmobFull();
        }
        else
        {
            // At zero hearts, GameOver is shown, hearts refill to 3, score clears and level goes
            // back to the first of its group of four. Level 7 becomes 5 and 14 becomes 13; levels
            // outside 1 to 16 are kept.
            GameOver.SetActive(true);
            PlayerPrefs.SetInt("heart", 3);
            PlayerPrefs.SetInt("score", 0);
            if (level >= 1 && level <= 4)
            {
                PlayerPrefs.SetInt("level", 1);
            }
            else if (level >= 5 && level <= 8)
            {
                PlayerPrefs.SetInt("level", 5);
            }
            else if (level >= 9 && level <= 12)
            {
                PlayerPrefs.SetInt("level", 9);
            }
            else if (level >= 13 && level <= 16)
            {
                PlayerPrefs.SetInt("level", 13);
            }
            ManagerAds.ShowAdmobFull();
        }
    }

    /// <summary>
    /// Same sequence as PlayerDieFire with the enemy clip. When on a cat, the player instead rises
    /// 2.5 units over 0.4 s.
    /// </summary>
    IEnumerator PlayerDieEnemy()
    {
        isPlaying = false;
        animator.GetComponent<SpriteRenderer>().sortingOrder = 9;
        Ani.Play("playerdie_enemy");
        Rigd.gravityScale = 0;
        Rigd.velocity = new Vector2(0, 0);
        if (_isCat == true)
        {
            transform.DOMove(new Vector2(transform.position.x, transform.position.y + 2.5f), 0.4f);
        }
        else
        {
            transform.DOMove(new Vector2(transform.position.x, transform.position.y + 1), 0.35f);
        }
        BoxThuong.GetComponentInChildren<CircleCollider2D>().enabled = false;
        BoxThuong.GetComponent<BoxCollider2D>().enabled = false;
        yield return new WaitForSeconds(1f);
        Rigd.gravityScale = 3;
        PlayerPrefs.SetInt("heart", PlayerPrefs.GetInt("heart", 3) - 1);
        yield return new WaitForSeconds(2f);
        ManagerAds.ShowAdmobFull();
        if (PlayerPrefs.GetInt("heart", 3) > 0)
        {
            SceneManager.LoadScene("Map");
        }
        else
        {
            GameOver.SetActive(true);
            PlayerPrefs.SetInt("heart", 3);
            PlayerPrefs.SetInt("score", 0);
            // Same checkpoint rule: level 3 becomes 1 and level 10 becomes 9.
            if (level >= 1 && level <= 4)
            {
                PlayerPrefs.SetInt("level", 1);
            }
            else if (level >= 5 && level <= 8)
            {
                PlayerPrefs.SetInt("level", 5);
            }
            else if (level >= 9 && level <= 12)
            {
                PlayerPrefs.SetInt("level", 9);
            }
            else if (level >= 13 && level <= 16)
            {
                PlayerPrefs.SetInt("level", 13);
            }
        }
        
    }

    IEnumerator Die()
    {
        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// The shield lasts 2 seconds of scaled time. A second call before expiry schedules another
    /// HideProtect, and the first one still ends the shield on its own schedule.
    /// </summary>
    public void ShowProtect()
    {
        IsProtect = true;
        Invoke("HideProtect", 2);
    }

    public void HideProtect()
    {
        IsProtect = false;
    }

    public void PlayerSetNew()
    {
        // Clears protection at once, cancelling nothing that was scheduled.
        IsProtect = false;
    }

    public void PlayerSmallJump()
    {
        // Zeroing vertical velocity first makes the 300 push give the same bounce whether the
        // player was rising or falling.
        Rigd.velocity = new Vector2(Rigd.velocity.x, 0);
        Rigd.AddForce(new Vector2(0, 300));
    }

    /// <summary>
    /// Shrinks the player to 0.6 and updates the facing vectors so Attack's comparisons still
    /// match. Calls must alternate with SetAdult: two SetChild calls give a 0.36 scale while the
    /// facing vectors stay at 0.6.
    /// </summary>
    public void SetChild()
    {
        _scaleLeft.x = -0.6f;
        _scaleLeft.y = 0.6f;
        _scaleRight.x = 0.6f;
        _scaleRight.y = 0.6f;
        transform.localScale = transform.localScale * 0.6f;
    }

    /// <summary>
    /// Dividing by 0.6 undoes one SetChild, and the facing vectors return to ±1.
    /// </summary>
    public void SetAdult()
    {
        _scaleLeft.x = -1;
        _scaleLeft.y = 1;

        _scaleRight.x = 1;
        _scaleRight.y = 1;
        transform.localScale = transform.localScale / 0.6f;
    }

    public void ResetPos()
    {
        // Casts down up to 10 units against LayerCheck and places the player 1 unit above the hit
        // point. The camera goes 3 units ahead at a fixed height of -7.4 and z -10.
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.down, 10, LayerCheck);
        transform.position = hit.point + Vector2.up;
        Camera.main.transform.position = new Vector3(transform.position.x + 3, -7.4f, -10);
    }
}
