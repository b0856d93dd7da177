/*
 * Drives one of two mirrored runners that share a PlayerState, blue or red, through IDfactor (+1
 * or -1). Start picks the main and reversed states from playerID. Update shows or hides the runner
 * depending on which state PlayerState holds. FixedUpdate sets forward speed from the game
 * dynamics, performs a grounded jump or a mid-air gravity flip when canJump is set, and writes the
 * resulting state and gravity back. Subclasses override GetInput, which sets canJump, and
 * Elevation. Collisions with hazard tags end the run or the tutorial attempt.
 */
using UnityEngine;
using System.Collections;

public class PlayerID : MonoBehaviour
{


    private bool Jump;
    public float jumpForce = 500f;
    public bool onGround;
    public bool onAir;
    public bool jumpFxTrigger;
    public bool canJump;
    /// <summary>
    /// +1 for blue, -1 for red; it multiplies jump force, gravity and scale so the red runner is
    /// the blue one mirrored.
    /// </summary>
    private int IDfactor;
    /// <summary>
    /// Copied to the Rigidbody2D on each playing step; its value is ±IDfactor depending on
    /// changeGravity.
    /// </summary>
    public float gravityScale;

    public float speed;
    public float desiredSpeed;
    /// <summary>
    /// 1 on normal gravity, -1 after a flip; recomputed from changeGravity on each playing step.
    /// </summary>
    public int jumpDirection;

    public enum IDofPlayer { blue, red };
    public IDofPlayer playerID;
    public PlayerState pState;
    public PlayerState.State mainState;
    public PlayerState.State reverseState;

    /// <summary>
    /// Toggled by the mid-air flip; true means the runner is in its reversed state.
    /// </summary>
    public bool changeGravity;
    /// <summary>
    /// Set by PlayerON/PlayerOFF and by PlayerState on a swap; FixedUpdate jumps and flips only
    /// while it is true.
    /// </summary>
    public bool playing;

    public Transform groundCheck;
    public LayerMask groundLayer;
    public Renderer squareRenderer;
    public Renderer glowRenderer;
    public PlatformController _platform;
    public PerlinShake camShake;
    public CamZoomFx zoom;
    public BoxCollider2D boxCollider;
    public GameData gameData;

    private Animator Anim;

    public Animator SquareAnim;
    public Transform reversePlatform;
    public Transform straightPLatform;
    public ParticleSystem bloodParticle;
    public ParticleSystem deathSquares;
    public ParticleSystem triangleSpark;
    public ParticleSystem changeGravityParticle;
    public ParticleSystem jumpDust;
    public ParticleSystem runParticle;
    public ParticleSystem gravityChangeDust;
    public ParticleSystem jumpSparkle;

    public float slowMotion;

    public static float score = 0;

    /// <summary>
    /// When true, OnCollisionEnter2D ignores every collision, hazards and forceright alike.
    /// </summary>
    public bool GodMod;

    public Tutorial _tutorial;
    public bool _showTutorial;
    private Vector3 tutPos;
    private void Awake()
    {
        camShake = Camera.main.GetComponent<PerlinShake>();

    }
    void Start()
    {

        Anim = GetComponent<Animator>();
        // Initial value read from the body; replaced by ±1 once playing.
        gravityScale = GetComponent<Rigidbody2D>().gravityScale;
        boxCollider = GetComponent<BoxCollider2D>();
        changeGravity = false;
        jumpFxTrigger = false;
        jumpDirection = 1;

        if (playerID == IDofPlayer.blue)
        {
            mainState = PlayerState.State.Blue;
            reverseState = PlayerState.State.BlueGravityEffect;
            IDfactor = 1;
        }
        else if (playerID == IDofPlayer.red)
        {
            mainState = PlayerState.State.Red;
            reverseState = PlayerState.State.RedGravityEffect;
            IDfactor = -1;
        }
        GodMod = false;

        // Requires an object tagged tutorial in the scene; FindWithTag returns null otherwise and
        // this line throws.
        _tutorial = GameObject.FindWithTag("tutorial").GetComponent<Tutorial>();
        speed = GameManager.speedOfPlayer;
    }
    // Update is called once per frame
    public virtual void Update()
    {
        Elevation();
        // The runner is shown and collidable only while the shared state is its own main or
        // reversed state. Any other state, or any game state but PLAYING, hides it and moves it to
        // the no-collision layer.
        if (GameManager.GameState == GameManager.GameStateManager.PLAYING)
        {
            if (pState.currentState == mainState || pState.currentState == reverseState)
            {
                PlayerON();
            }
            else if (pState.currentState != mainState)
            {
                PlayerOFF();
            }
        }
        else
        {
            PlayerOFF();
        }

        // Input is polled every frame, even outside PLAYING.
        GetInput();

    }


    void FixedUpdate()
    {
        // Ground test is a circle of radius 0.15 around groundCheck against groundLayer.
        onGround = Physics2D.OverlapCircle(groundCheck.position, 0.15f, groundLayer);

        // Horizontal velocity is replaced, not added, every step, so x speed equals speedOfGame
        // while vertical velocity from jumps and gravity is kept.
        GetComponent<Rigidbody2D>().velocity = new Vector2(pState.dynamicManager.speedOfGame, GetComponent<Rigidbody2D>().velocity.y);


        if (GameManager.GameState == GameManager.GameStateManager.PLAYING && playing)
        {
            // A jump needs both a pending request and ground contact; canJump is then cleared so
            // one press gives one jump.
            Jump = canJump && onGround;
            if (Jump)
            {
                // The force sign is jumpDirection*IDfactor: on normal gravity blue is pushed
                // toward +y and red toward -y, and each reverses after a flip.
                GetComponent<Rigidbody2D>().AddForce(new Vector2(0, pState.dynamicManager.jumpForceOfGame * jumpDirection * IDfactor));
                canJump = false;
                onAir = true;
                ParticlePosAngle(jumpSparkle, jumpDirection * IDfactor, 1);
                // jumpFxTrigger turns on 0.1 s later, so the landing check below is not met on the
                // take-off step.
                StartCoroutine(WaitForTriggerEvent());
                SoundManager.instance_.PlayOneShot("jump");
            }

            // A second press while airborne flips gravity instead of jumping. Clearing onAir
            // allows one flip per jump; a further press before landing leaves canJump set, so the
            // runner jumps as soon as it touches ground.
            if (onAir && canJump && !onGround)
            {
                changeGravity = !changeGravity;
                onAir = false;
                canJump = false;
                SoundManager.instance_.PlayOneShot("jump");
                SquareAnim.SetTrigger("FlipT");
                changeGravityParticle.Play();
                ParticlePosAngle(gravityChangeDust, jumpDirection * IDfactor, 2);
            }


            // Example for red (IDfactor -1) after a flip: jumpDirection -1, gravityScale 1, state
            // RedGravityEffect, and ChangeScale sets y scale to 1.
            jumpDirection = (!changeGravity) ? 1 : -1;

            if (changeGravity == false)
            {
                // Writing the shared state here keeps Update's visibility check passing for this
                // runner on following frames.
                pState.currentState = mainState;
                gravityScale = IDfactor;

            }
            else
            {

                pState.currentState = reverseState;
                gravityScale = -IDfactor;
            }


            GetComponent<Rigidbody2D>().gravityScale = gravityScale;

            // The state was just set to main or reverse, so between these two checks ChangeScale
            // runs on every playing step, setting y scale to jumpDirection*IDfactor.
            if (pState.currentState == mainState)
            {

                ChangeScale();
            }

            if (pState.currentState == reverseState)
            {
                ChangeScale();
            }

            // Landing effects need the delayed trigger and ground contact; JumpFX clears the
            // trigger, so they play once per jump.
            if (jumpFxTrigger && onGround)
            {
                JumpFX();
            }

            SquareAnim.SetBool("Ground", onGround);


        }
    }

    void OnCollisionEnter2D(Collision2D obj)
    {
        if (!GodMod)
        {
            if (obj.gameObject.tag == "spike" || obj.collider.tag == "wallSpike" || obj.collider.tag == "wall" || obj.collider.tag == "killer")
            {
                if (!GameManager.Show_Tutorial)
                {
                    bloodParticle.Spawn(transform.position, Quaternion.identity);
                    camShake.PlayShake();
                    SoundManager.instance_.PlayOneShot("death");
                    deathSquares.Play();
                    Debug.Log("Die at | " + obj.gameObject.transform.parent.gameObject.transform.parent.gameObject.transform.parent.gameObject.name + " |");
                    // Only a score strictly above the stored high score is saved under ssscore and
                    // prepares the capture text.
                    if (ScoreManager.instance_.currentScore > ScoreManager.instance_.highScore)
                    {
                        ScoreManager.instance_.SetCaptureText();
                        ScoreManager.instance_.ssScore = ScoreManager.instance_.currentScore;
                        PlayerPrefs.SetInt("ssscore", ScoreManager.instance_.ssScore);
                    }
                    // Leaving PLAYING makes the next Update hide this runner through PlayerOFF.
                    GameManager.GameState = GameManager.GameStateManager.DEATHACTION;
                }
                else
                {
                    bloodParticle.Spawn(transform.position, Quaternion.identity);
                    camShake.PlayShake();
                    SoundManager.instance_.PlayOneShot("death");
                    deathSquares.Play();
                    // In the tutorial the runner is disabled in place and the game enters
                    // TUTORIALDEATH instead of DEATHACTION.
                    DeadOnTutorial();

                    StartCoroutine(TutorialManager.instance.DeadActionInTutorial());
                    GameManager.GameState = GameManager.GameStateManager.TUTORIALDEATH;
                }


            }
            else if (obj.collider.tag == "forceright")
            {
                // The forceright object is destroyed on first contact, so its push of 2000 on x is
                // applied once.
                Destroy(obj.collider.gameObject);
                ForceRight();
            }
        }

    }

    /// <summary>
    /// Freezes the runner: the body is made kinematic and y is snapped to IDfactor, so blue rests
    /// at y=1 and red at y=-1.
    /// </summary>
    public void Dead()
    {
        speed = 0;
        jumpForce = 0;
        gravityScale = 0;
        GetComponent<Rigidbody2D>().isKinematic = true;
        Vector3 temp = transform.position;
        temp.y = IDfactor;
        transform.position = temp;
    }

    /// <summary>
    /// Unlike Dead, this hides the square and disables the collider without moving the runner.
    /// </summary>
    public void DeadOnTutorial()
    {
        speed = 0;
        jumpForce = 0;
        gravityScale = 0;
        squareRenderer.enabled = false;
        boxCollider.enabled = false;
        GetComponent<Rigidbody2D>().isKinematic = true;
    }

    /// <summary>
    /// Restores the runner already flipped: gravity -1, jumpDirection -1, changeGravity true.
    /// FixedUpdate rewrites gravity from changeGravity and IDfactor on the next playing step.
    /// </summary>
    public void TutorialReverseStateInit()
    {
        pState.currentState = reverseState;
        if (GameManager.Show_Tutorial)
            boxCollider.enabled = true;
        GetComponent<Rigidbody2D>().isKinematic = false;


        speed = GameManager.speedOfPlayer;
        jumpForce = 700;
        GetComponent<Rigidbody2D>().gravityScale = -1;
        changeGravity = true;
        jumpDirection = -1;
        onAir = false;
        deathSquares.Stop();
    }

    /// <summary>
    /// Resets to normal gravity (IDfactor) and re-enables physics; the collider is re-enabled only
    /// in tutorial mode, undoing DeadOnTutorial.
    /// </summary>
    public void Init()
    {
        if (GameManager.Show_Tutorial)
            boxCollider.enabled = true;
        GetComponent<Rigidbody2D>().isKinematic = false;

        speed = GameManager.speedOfPlayer;
        jumpForce = 700;
        GetComponent<Rigidbody2D>().gravityScale = IDfactor;
        jumpDirection = 1;
        changeGravity = false;
        onAir = false;
        deathSquares.Stop();

    }

    /// <summary>
    /// Clearing playing stops FixedUpdate's jump and state logic until PlayerON runs again.
    /// </summary>
    void PlayerOFF()
    {
        squareRenderer.enabled = false;
        glowRenderer.enabled = false;
        playing = false;
        gameObject.layer = LayerMask.NameToLayer("collisiOff");
    }
    public void PlayerON()
    {

        squareRenderer.enabled = true;
        glowRenderer.enabled = true;
        playing = true;
        gameObject.layer = LayerMask.NameToLayer("collisiOn");
    }


    void ChangeScale()
    {
        Vector3 temp = transform.localScale;
        temp.y = jumpDirection * IDfactor;
        transform.localScale = temp;


    }

    /// <summary>
    /// toggle is 1 when gravity is flipped and 0 otherwise, and is passed to the platform effect.
    /// </summary>
    void JumpFX()
    {
        jumpFxTrigger = false;
        int toggle = 0;
        if (changeGravity)
            toggle = 1;
        else toggle = 0;
        camShake.PlayShake();
        triangleSpark.Spawn(transform.position, Quaternion.identity);
        ParticlePosAngle(jumpDust, jumpDirection * IDfactor, 0.5f);
        StartCoroutine(_platform.JumpEffect(toggle));
    }


    IEnumerator WaitForTriggerEvent()
    {
        yield return new WaitForSeconds(0.1f);
        jumpFxTrigger = true;

    }

    /// <summary>
    /// dir &gt; 0 spawns at the straight platform unrotated; otherwise it spawns at the reverse
    /// platform rotated 180° about z. x is the runner's x plus offset, while y and z come from the
    /// platform. For example, a runner at x=10 with offset 2 spawns at x=12.
    /// </summary>
    void ParticlePosAngle(ParticleSystem particle, int dir, float offset)
    {
        float angle;
        Vector3 pos;
        if (dir > 0)
        {
            angle = 0;
            pos = straightPLatform.position;
        }
        else
        {
            angle = 180;
            pos = reversePlatform.position;
        }

        pos.x = transform.position.x + offset;
        particle.Spawn(pos, Quaternion.AngleAxis(angle, Vector3.forward));
    }


    public void SetPlayerPosition(Vector3 pos)
    {

        float step = 0.5f;



        transform.position = Vector3.MoveTowards(transform.position, pos, step);
        transform.position = pos;

    }

    void MainState()
    {


    }

    public void ForceRight()
    {
        GetComponent<Rigidbody2D>().AddForce(new Vector2(2000, 0));
    }

    /// <summary>
    /// Both run from Update; PlayerRed overrides GetInput to set canJump and Elevation to report
    /// its height to PlayerState.
    /// </summary>
    public virtual void GetInput() { }
    public virtual void Elevation() { }

}
