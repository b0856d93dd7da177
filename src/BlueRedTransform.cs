using UnityEngine;

/// <summary>
/// Keeps the two runners' platform points up to date: the point of each runner's own platform
/// straight under it. PlayerState spawns the swap particles there.
/// </summary>
public class BlueRedTransform : MonoBehaviour {

    public PlayerID bluePlayer;
    public PlayerID redPlayer;
    public Vector2 bluePlatformPos;
    public Vector2 redPlatformPos;

    void Update() {
        bluePlatformPos = PlatformPoint(bluePlayer);
        redPlatformPos = PlatformPoint(redPlayer);
    }

    Vector2 PlatformPoint(PlayerID player) {
        return new Vector2(player.transform.position.x, player.straightPLatform.position.y);
    }
}
