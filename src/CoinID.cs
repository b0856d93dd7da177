/*
 * Each physics step a coin tests a circle of circleRadius against the player layer, or against
 * another layer once the high-score effect has fired. On overlap it adds one coin, spawns an
 * effect, pulses the grid and recycles itself.
 */
using UnityEngine;

public class CoinID : MonoBehaviour
{
    public LayerMask layerMask_player;
    public LayerMask layerMask_hsPlayer;

    public float circleRadius;

    public ParticleSystem DestroyEffect;
    public bool collected;

    void Start()
    {
        collected = false;
    }
    void FixedUpdate()
    {
        if (!HighScoreFxManager.instance.hsColFired)
        {
            collected = Physics2D.OverlapCircle(transform.position, circleRadius, layerMask_player);
        }
        else
        {
            collected = Physics2D.OverlapCircle(transform.position, circleRadius, layerMask_hsPlayer);
        }

        // collected is reassigned every step, so it reflects only the current overlap.
        if (collected)
        {
            DestroyCoin();
        }

    }

    void DestroyCoin()
    {
        CoinManager.istance.AddCoin(1);
        CoinManager.istance.CollectedCoins();
        DestroyEffect.Spawn(transform.position, Quaternion.identity);
        PlayerState.instance_.PlayGridFX();
        this.gameObject.Recycle();
    }


}
