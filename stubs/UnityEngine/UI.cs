// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems), written for this
// project: graphics keep their colour, text and images; a Button's onClick is what the start clicks; the event
// system raycasts the UI graphics under a screen point (RectTransform positions are screen pixels), asking each
// ICanvasRaycastFilter on the way.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine
{
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// Always true and ignores the camera: the local point is just the screen point minus the
        /// rect's position, while Unity casts onto the rect's plane relative to its pivot and can
        /// return false.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Image : Graphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public Sprite sprite;
        public Sprite overrideSprite;
        public Type type;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public Image image { get { return GetComponent<Image>(); } }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position;
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        /// The raycast-target graphics under the pointer, topmost (last made) first.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            // Unity sorts hits by its raycasters' canvas order and depth; this stub walks
            // Engine.Objects backwards and gives each filter a null camera.
            for (int i = Engine.Objects.Count - 1; i >= 0; i--)
            {
                GameObject go = Engine.Objects[i];
                Graphic g = go.GetComponent<Graphic>();
                if (g == null || !g.enabled || !g.raycastTarget || !go.activeInHierarchy) continue;
                Rect r = g.rectTransform.rect;
                Vector2 local = eventData.position - (Vector2)go.transform.position;
                if (!r.Contains(local)) continue;
                bool valid = true;
                foreach (ICanvasRaycastFilter filter in go.GetComponents<ICanvasRaycastFilter>())
                    valid &= !(filter is Object o && o == null) && filter.IsRaycastLocationValid(eventData.position, null);
                if (valid) raycastResults.Add(new RaycastResult { gameObject = go });
            }
        }
    }
}
