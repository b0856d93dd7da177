/*
 * Holds which runner is active (currentState) and switches between blue and red. Each Update, a
 * swap request from keys, touch flags or the state-change flags is accepted only if the outgoing
 * runner's reported elevation is within minElevation. An accepted swap hands playing and canJump
 * to the other runner and switches glows, particles, grid colors and sound. Update then moves the
 * force marker to the active runner and publishes blue's x as the game distance. Runners write
 * currentState and their elevations, and this class reads them.
 */
using UnityEngine;
using System.Collections;

public class PlayerState : MonoBehaviour
{

    public static PlayerState instance_;
    public enum State { Blue, BlueGravityEffect, Red, RedGravityEffect }

    /// <summary>
    /// Swap requests raised by runners; each is cleared whether the swap is accepted or refused.
    /// </summary>
    public bool redstatechange;
    public bool bluestatechange;
    public float bluePlayerElevation;
    public float redPlayerElevation;
    /// <summary>
    /// Set to 1.5 in Start, overriding any inspector value.
    /// </summary>
    public float minElevation;
    public Transform redTransform;
    public Transform blueTransform;
    public BlueRedTransform blueRedPos;
    public CollisionTest laneChanger;
    public ParticleSystem redParticle;
    public ParticleSystem blueParticle;
    public PerlinShake camShake;
    public LightImpact blueGlow;
    public LightImpact redGlow;

    public VectorGrid firstGrid;
    public VectorGrid secondGrid;
    public float impactForce;
    public float impactRadius;
    public Color impactColor;
    /// <summary>
    /// Follows the active runner; grid impacts are centered on it.
    /// </summary>
    public Transform force;

    /// <summary>
    /// Also written by each runner's FixedUpdate as it flips gravity; swaps here start only from
    /// Blue or Red, never from a gravity-effect state.
    /// </summary>
    public State currentState;
    public Vector2 startPosition;

    public PlayerBlue playerBlue;
    public PlayerRed playerRed;

    public GameDynamicsManager dynamicManager;
    void Awake()
    {
        instance_ = this;
        camShake = Camera.main.GetComponent<PerlinShake>();

    }
    void Start()
    {
        currentState = State.Blue;
        startPosition = transform.position;
        minElevation = 1.5f;
    }


    // Update is called once per frame
    void Update()
    {
        //Blue--->>>Red
        if (currentState == State.Blue)
        {
            // Any of four sources triggers the swap: down key, swipe-down flag, red touch button
            // or redstatechange.
            if (Input.GetKeyDown(KeyCode.DownArrow) || TouchDown._swapDown || TouchDown.RedButtonPressed || redstatechange)
            {
                // Allowed only while blue's y is below minElevation (1.5). Otherwise the request is
                // discarded, not queued.
                if (bluePlayerElevation < minElevation)
                {
                    // Handing over playing together with a pending canJump makes red jump on its
                    // first grounded step after the swap.
                    playerBlue.playing = false;
                    playerRed.playing = true;
                    playerRed.canJump = true;
                    Time.timeScale = 1;
                    currentState = State.Red;
                    camShake.PlayShake();
                    blueGlow.close = false;
                    redGlow.close = true;
                    Instantiate(redParticle, blueRedPos.redPlatformPos, Quaternion.identity);
                    // Swap impacts use a tenth of impactForce and PlayGridFX half of that; for
                    // example, impactForce 100 gives 10 here and 5 per coin.
                    firstGrid.AddGridForce(force.position, impactForce * 0.1f, impactRadius, impactColor, true);
                    secondGrid.AddGridForce(force.position, impactForce * 0.1f, impactRadius, impactColor, true);
                    // After this swap the first grid's thick lines spawn blue and the second red;
                    // the reverse swap sets them the other way.
                    firstGrid.m_ThickLineSpawnColor = Color.blue;
                    secondGrid.m_ThickLineSpawnColor = Color.red;
                    redstatechange = false;
                    SoundManager.instance_.PlayOneShot("change");

                    if (playerRed._showTutorial)
                    {
                        playerRed._tutorial.AnimsOff();
                    }
                }
                else
                {
                    redstatechange = false;
                    TouchDown.RedButtonPressed = false;
                }
            }
        }


        //Red ---> Blue
        else if (currentState == State.Red)
        {
            if (Input.GetKeyDown(KeyCode.UpArrow) || TouchDown._swapUp || TouchDown.BlueButtonPressed || bluestatechange)
            {
                // Mirror of the blue check: red's y must be above -minElevation.
                if (redPlayerElevation > -minElevation)
                {
                    playerRed.playing = false;
                    playerBlue.playing = true;
                    playerBlue.canJump = true;
                    Time.timeScale = 1;
                    currentState = State.Blue;
                    camShake.PlayShake();
                    Instantiate(blueParticle, blueRedPos.bluePlatformPos, Quaternion.AngleAxis(180f, Vector3.forward));
                    redGlow.close = false;
                    blueGlow.close = true;
                    firstGrid.AddGridForce(force.position, impactForce * 0.1f, impactRadius, impactColor, true);
                    secondGrid.AddGridForce(force.position, impactForce * 0.1f, impactRadius, impactColor, true);
                    firstGrid.m_ThickLineSpawnColor = Color.red;
                    secondGrid.m_ThickLineSpawnColor = Color.blue;
                    bluestatechange = false;
                    SoundManager.instance_.PlayOneShot("change");

                    if (playerBlue._showTutorial)
                    {
                        playerBlue._tutorial.AnimsOff();
                    }
                }
                else
                {
                    bluestatechange = false;
                    TouchDown.BlueButtonPressed = false;
                }
            }
        }

        // Gravity-effect states count with their color, so the marker tracks blue in Blue or
        // BlueGravityEffect and red otherwise.
        if (currentState == State.Blue || currentState == State.BlueGravityEffect)
        {
            Vector3 temp = force.position;
            temp.x = blueTransform.position.x;
            temp.y = blueTransform.position.y;
            force.position = temp;
        }
        else
        {
            Vector3 temp = force.position;
            temp.x = redTransform.position.x;
            temp.y = redTransform.position.y;
            force.position = temp;
        }

        // Distance is never negative: blue's x is clamped at 0.
        if (blueTransform.position.x <= 0)
        {
            GameManager.Game_Distance = 0;

        }
        else
        {
            GameManager.Game_Distance = blueTransform.position.x;
        }

    }

    IEnumerator RestartGame()
    {
        yield return new WaitForSeconds(1);

    }

    /// <summary>
    /// Called by CoinID for each collected coin; same radius and color as a swap, half the force.
    /// </summary>
    public void PlayGridFX()
    {
        firstGrid.AddGridForce(force.position, impactForce * 0.1f / 2, impactRadius, impactColor, true);
        secondGrid.AddGridForce(force.position, impactForce * 0.1f / 2, impactRadius, impactColor, true);
    }



}
