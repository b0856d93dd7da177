/*
 * Lets a UI Image accept clicks only where its sprite is not fully transparent. Each raycast point
 * is mapped from screen space into the image rect and then into sprite texture pixels, and that
 * pixel's alpha decides the hit. Sliced images map their borders one to one and stretch only the
 * centre.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
[RequireComponent(typeof(RectTransform))]
public class RaycastMask : MonoBehaviour, ICanvasRaycastFilter {
    Image _image;
    Sprite _sprite;


    void Start() {
        _image = GetComponent<Image>();
    }

    #region ICanvasRaycastFilter implementation

    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) {
        _sprite = _image.sprite;

        RectTransform rectTransform = (RectTransform)transform;
        Vector2 local;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, sp, eventCamera, out local);
        // Moves the origin from the pivot to the rect's bottom-left corner. With pivot 0.5 and
        // width 100, local.x -50 becomes 0.
        float xOffset = local.x + rectTransform.pivot.x * rectTransform.rect.width;
        float yOffset = local.y + rectTransform.pivot.y * rectTransform.rect.height;
        Vector2 logicalPosition = new Vector2(xOffset, yOffset);

        Rect spriteRect = _sprite.textureRect;
        Rect rect = rectTransform.rect;

        int x = 0;
        int y = 0;

        switch (_image.type) {
        case Image.Type.Sliced:
            Vector4 border = _sprite.border;

            if (logicalPosition.x < border.x) {
                x = Mathf.FloorToInt(spriteRect.x + logicalPosition.x);
            }
            else if (logicalPosition.x > rect.width - border.z) {
                x = Mathf.FloorToInt(spriteRect.x + spriteRect.width - (rect.width - logicalPosition.x));
            }
            else {
                // The centre scales linearly. With rect width 100, borders 10 and 10, sprite width
                // 40 at x 0 and logical x 50, the pixel is 10 + 40/80*20 = 20.
                x = Mathf.FloorToInt(spriteRect.x + border.x + (logicalPosition.x - border.x) / (rect.width - border.x - border.z) * (spriteRect.width - border.x - border.z));
            }

            if (logicalPosition.y < border.y) {
                y = Mathf.FloorToInt(spriteRect.y + logicalPosition.y);
            }
            else if (logicalPosition.y > rect.height - border.w) {
                y = Mathf.FloorToInt(spriteRect.y + spriteRect.height - (rect.height - logicalPosition.y));
            }
            else {
                y = Mathf.FloorToInt(spriteRect.y + border.y + (logicalPosition.y - border.y) / (rect.height - border.y - border.w) * (spriteRect.height - border.y - border.w));
            }
            break;
        default:
            // Scales the whole rect onto the sprite. With sprite width 200 at x 0, rect width 100
            // and logical x 50, the pixel is 100.
            x = Mathf.FloorToInt(spriteRect.x + spriteRect.width * logicalPosition.x / rect.width);
            y = Mathf.FloorToInt(spriteRect.y + spriteRect.height * logicalPosition.y / rect.height);
            break;
        }

        // GetPixel throws on an unreadable texture. The component then removes itself so later
        // raycasts go unfiltered, and this call reports a miss.
        try {
            Color color = _sprite.texture.GetPixel(x, y);
            return color.a > 0.0f;
        }
        catch (UnityException) {
            Debug.LogError("Mask texture not readable, set your sprite to Texture Type 'Advanced' and check 'Read/Write Enabled'");
            Destroy(this);
            return false;
        }
    }

    #endregion
}
