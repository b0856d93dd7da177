using UnityEngine;
using System.Collections;

/// <summary>
/// A runner's platform glow. ActiveGlow lights it; while active, JumpEffect flashes the side the
/// runner landed on: toggle 0 the straight platform, 1 the reverse one.
/// </summary>
public class PlatformController : MonoBehaviour {

    public bool active;
    public SpriteRenderer straightGlow;
    public SpriteRenderer reverseGlow;
    public Color glowColor;
    public Color flashColor;
    public float flashTime;

    public void ActiveGlow() {
        straightGlow.color = glowColor;
        reverseGlow.color = glowColor;
    }

    public IEnumerator JumpEffect(int toggle) {
        if (!active)
            yield break;
        SpriteRenderer glow = (toggle == 0) ? straightGlow : reverseGlow;
        glow.color = flashColor;
        yield return new WaitForSeconds(flashTime);
        glow.color = glowColor;
    }
}
