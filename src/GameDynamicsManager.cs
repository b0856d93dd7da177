/*
 * Drives the run's speed, jump force and gravity from the global game state each frame. In the
 * death states it zeroes speed and jump and resets gravity. While playing it holds fixed starting
 * values until Season_Time passes the acceleration delay, then ramps each value toward its maximum
 * and writes gravity into Physics2D. Ramped values are saved, so a continued run resumes from them
 * instead of starting over, and Start picks the tutorial or normal timing pair.
 */
using UnityEngine;

public class GameDynamicsManager : MonoBehaviour {

    public float timeForMaxValues;
    public float timeForAcceleration;
    public float timeForMaxValuesTutorial;
    public float timeForAccelerationTutorial;
    public float timeForMaxValuesGame;
    public float timeForAccelerationGame;
    public bool reachMaxValue;
    public bool continueDynamics;

    // asıl değişkenler
    public bool tutorialModeOn;
    public float speedOfGame;
    public float jumpForceOfGame;
    public float gravityOfGame;
    public float maxSpeed;
    public float minSpeed;
    public float maxJumpForce;
    public float minJumpForce;
    public float maxGravity;
    public float minGravity;

    // continue için son değerleri tutucu

    public float lastSpeedValue;
    public float lastJumpForceValue;
    public float lastGravityValue;

    void Start()
    {
        // This reads the gravity in effect when the scene starts, as a positive magnitude when it
        // points down, before KinematicValues overwrites it.
        minGravity = -Physics2D.gravity.y; // gravity ayarlanıyor
        KinematicValues();
        tutorialModeOn = GameManager.Show_Tutorial;
        if (tutorialModeOn)
        {
            timeForAcceleration = timeForAccelerationTutorial;
            timeForMaxValues = timeForMaxValuesTutorial;
        }
        else
        {
            timeForAcceleration = timeForAccelerationGame;
            timeForMaxValues = timeForMaxValuesGame;
        }
    }

    void Update()
    {
       
        if (GameManager.GameState == GameManager.GameStateManager.DEATHACTION || GameManager.GameState == GameManager.GameStateManager.TUTORIALDEATH)
        {
            // The flag makes the first playing frame after a death restore the saved values once.
            continueDynamics = true;
            KinematicValues();
            if(tutorialModeOn)
            {
                timeForAcceleration = timeForAccelerationTutorial;
                timeForMaxValues = timeForMaxValuesTutorial;
            }
        }
        else if (GameManager.GameState == GameManager.GameStateManager.PLAYING)
        {
            if (continueDynamics)
            {
                ContinueValues();
            }
            // With timeForAcceleration at 10, the first 10 seconds reset the starting values every
            // frame, and ramping begins after that.
            if (GameManager.Season_Time > timeForAcceleration)
            {
                SetDynamics();
            }
            else
            {
                StartingValues();
            }
        }
    }

    /// <summary>
    /// The step rate is (target - min) / timeForMaxValues per second, so going from min to target
    /// takes about timeForMaxValues seconds; with target 10, min 5 and a time of 5, that is 1 unit
    /// per second. MoveTowards never overshoots the target.
    /// </summary>
    public float CalculateDynamics (float currentvalue, float target, float min)
    {
        return Mathf.MoveTowards(currentvalue, target, Time.deltaTime * (target - min) / timeForMaxValues);
    }

    public void KinematicValues()
    {
        jumpForceOfGame = 0;
        speedOfGame = 0;
        gravityOfGame = 30;
        Physics2D.gravity = new Vector2(0, -gravityOfGame);
    }

    public void StartingValues()
    {
        jumpForceOfGame = 550;
        speedOfGame = 5;
        gravityOfGame = 30;
        Physics2D.gravity = new Vector2(0, -gravityOfGame);
    }

    public void ContinueValues()
    {
        speedOfGame = lastSpeedValue;
        jumpForceOfGame = lastJumpForceValue;
        gravityOfGame = lastGravityValue;
        continueDynamics = false; // artık continiue'da değil
    }
    /// <summary>
    /// Each value is saved after every step, so a continue resumes from the last value reached.
    /// </summary>
    public void SetDynamics()
    {
        speedOfGame = CalculateDynamics(speedOfGame, maxSpeed, minSpeed);
        lastSpeedValue = speedOfGame; // tutup continue için

        jumpForceOfGame = CalculateDynamics(jumpForceOfGame, maxJumpForce, minJumpForce);
        lastJumpForceValue = jumpForceOfGame; // tutup continue için

        gravityOfGame = CalculateDynamics(gravityOfGame, maxGravity, minGravity);
        lastGravityValue = gravityOfGame; // tutup continue için
        Physics2D.gravity = new Vector2(0, -gravityOfGame);
    }
}
