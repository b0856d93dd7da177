// Stand-in for the outside plug-ins the game uses: object pool, PoolingSystem, SimpleJSON, Perlin noise, DOTween, VectorGrid, Google Mobile Ads, Unity Ads, Google Analytics, UM share.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using UnityEngine;

// ---- Object pool (Spawn / Recycle) ----
public static class ObjectPool
{
    static readonly Dictionary<GameObject, List<GameObject>> pooled = new Dictionary<GameObject, List<GameObject>>(ReferenceEqualityComparer.Instance);
    static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>(ReferenceEqualityComparer.Instance);

    public static int CountPooled(GameObject prefab) => pooled.TryGetValue(prefab, out var l) ? l.Count(g => g != null) : 0;

    public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        if (pooled.TryGetValue(prefab, out var list))
        {
            while (list.Count > 0)
            {
                var obj = list[list.Count - 1];
                list.RemoveAt(list.Count - 1);
                if (obj == null) { prefabOf.Remove(obj); continue; }
                var t = obj.transform;
                t.parent = null;
                t.position = position;
                t.rotation = rotation;
                obj.SetActive(true);
                return obj;
            }
        }
        var copy = UnityEngine.Object.Instantiate(prefab, position, rotation);
        prefabOf[copy] = prefab;
        return copy;
    }

    public static void Recycle(GameObject obj)
    {
        if (obj is not null && prefabOf.TryGetValue(obj, out var prefab) && obj != null)
        {
            if (!pooled.TryGetValue(prefab, out var list)) pooled[prefab] = list = new List<GameObject>();
            obj.SetActive(false);
            obj.transform.parent = null;
            if (!list.Any(o => ReferenceEquals(o, obj))) list.Add(obj);
        }
        else UnityEngine.Object.Destroy(obj);
    }

    internal static void Reset() { pooled.Clear(); prefabOf.Clear(); }
}

public static class ObjectPoolExtensions
{
    public static GameObject Spawn(this GameObject prefab, Vector3 position, Quaternion rotation) => ObjectPool.Spawn(prefab, position, rotation);
    public static T Spawn<T>(this T prefab, Vector3 position, Quaternion rotation) where T : Component => ObjectPool.Spawn(prefab.gameObject, position, rotation).GetComponent<T>();
    public static void Recycle(this GameObject obj) => ObjectPool.Recycle(obj);
    public static void Recycle<T>(this T obj) where T : Component => ObjectPool.Recycle(obj.gameObject);
}

// ---- PoolingSystem ----
public class PoolingSystem : MonoBehaviour
{
    public static void DestroyAPS(GameObject obj, Transform x)
    {
        obj.Recycle();
        if (x != null) obj.transform.parent = x;
    }

    public static void PlayEffect(GameObject particleEffect, int particlesAmount)
    {
        var t = particleEffect.transform;
        var copy = particleEffect.Spawn(t.position, t.rotation);
        var ps = copy.GetComponent<ParticleSystem>();
        if (ps != null) ps.Play();
    }

    public static void PlaySound(GameObject soundSource)
    {
        var t = soundSource.transform;
        var copy = soundSource.Spawn(t.position, t.rotation);
        var src = copy.GetComponent<AudioSource>();
        if (src != null) src.Play();
    }
}

// ---- SimpleJSON over System.Text.Json ----
namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrWhiteSpace(aJSON)) return null;
            using var doc = JsonDocument.Parse(aJSON.TrimStart('\uFEFF'), new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
            return JSONNode.From(doc.RootElement.Clone());
        }
    }

    public class JSONNode
    {
        internal readonly JsonElement? element;
        internal JSONNode(JsonElement? e) { element = e; }
        internal static JSONNode From(JsonElement? e) => e?.ValueKind == JsonValueKind.Array ? new JSONArray(e.Value) : new JSONNode(e);
        static readonly JSONNode missing = new JSONNode(null);

        JsonValueKind Kind => element?.ValueKind ?? JsonValueKind.Undefined;

        public JSONNode this[int aIndex] =>
            Kind == JsonValueKind.Array && aIndex >= 0 && aIndex < element.Value.GetArrayLength() ? From(element.Value[aIndex]) : missing;

        public JSONNode this[string aKey] =>
            Kind == JsonValueKind.Object && aKey != null && element.Value.TryGetProperty(aKey, out var v) ? From(v) : missing;

        public string Value => Kind switch
        {
            JsonValueKind.String => element.Value.GetString(),
            JsonValueKind.Number or JsonValueKind.True or JsonValueKind.False => element.Value.GetRawText(),
            _ => "",
        };

        public int Count => Kind switch
        {
            JsonValueKind.Array => element.Value.GetArrayLength(),
            JsonValueKind.Object => element.Value.EnumerateObject().Count(),
            _ => 0,
        };

        public JSONArray AsArray => this as JSONArray;

        public static implicit operator string(JSONNode d) => d?.Value;
        public override string ToString() => element?.GetRawText() ?? "";
    }

    public class JSONArray : JSONNode
    {
        internal JSONArray(JsonElement e) : base(e) { }
    }
}

// ---- Perlin noise ----
namespace Util
{
    public static class Noise
    {
        static readonly int[] p = MakePermutation();

        static int[] MakePermutation()
        {
            var perm = new int[256];
            for (int i = 0; i < 256; i++) perm[i] = i;
            uint s = 0x9E3779B9u; // fixed seed: same noise every run
            for (int i = 255; i > 0; i--)
            {
                s ^= s << 13; s ^= s >> 17; s ^= s << 5;
                int j = (int)(s % (uint)(i + 1));
                (perm[i], perm[j]) = (perm[j], perm[i]);
            }
            var table = new int[512];
            for (int i = 0; i < 512; i++) table[i] = perm[i & 255];
            return table;
        }

        static double Fade(double t) => t * t * t * (t * (t * 6 - 15) + 10);
        static double Lerp(double t, double a, double b) => a + t * (b - a);

        // Dot product with one of 12 edge gradients of a cube (4 repeated to fill 16).
        static double Grad(int hash, double x, double y, double z)
        {
            int h = hash & 15;
            double u = h < 8 ? x : y;
            double v = h < 4 ? y : (h == 12 || h == 14 ? x : z);
            return ((h & 1) == 0 ? u : -u) + ((h & 2) == 0 ? v : -v);
        }

        static double Perlin(double x, double y, double z)
        {
            double fx = Math.Floor(x), fy = Math.Floor(y), fz = Math.Floor(z);
            int X = (int)((long)fx & 255), Y = (int)((long)fy & 255), Z = (int)((long)fz & 255);
            x -= fx; y -= fy; z -= fz;
            double u = Fade(x), v = Fade(y), w = Fade(z);
            int A = p[X] + Y, AA = p[A] + Z, AB = p[A + 1] + Z;
            int B = p[X + 1] + Y, BA = p[B] + Z, BB = p[B + 1] + Z;
            return Lerp(w,
                Lerp(v, Lerp(u, Grad(p[AA], x, y, z), Grad(p[BA], x - 1, y, z)),
                        Lerp(u, Grad(p[AB], x, y - 1, z), Grad(p[BB], x - 1, y - 1, z))),
                Lerp(v, Lerp(u, Grad(p[AA + 1], x, y, z - 1), Grad(p[BA + 1], x - 1, y, z - 1)),
                        Lerp(u, Grad(p[AB + 1], x, y - 1, z - 1), Grad(p[BB + 1], x - 1, y - 1, z - 1))));
        }

        public static float GetNoise(double x, double y, double z)
        {
            double n = (Perlin(x, y, z) + 1.0) * 0.5;
            return (float)(n < 0 ? 0 : n > 1 ? 1 : n);
        }
    }
}

// ---- DOTween ----
namespace DG.Tweening
{
    public class Tweener
    {
        public Transform target;
        public int loops = 1;

        /// <summary>
        /// In DOTween the loop count changes how the tween plays; here it is only stored and
        /// logged, since no tween runs.
        /// </summary>
        public Tweener SetLoops(int loops)
        {
            this.loops = loops;
            Debug.Log("[DOTween] SetLoops " + loops + " on " + (target != null ? target.name : "null"));
            return this;
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// DOTween animates the transform's scale with a punch; this stub changes no scale and only
        /// logs the call and returns a Tweener aimed at the transform.
        /// </summary>
        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            Debug.Log(string.Format(CultureInfo.InvariantCulture, "[DOTween] DOPunchScale {0} punch=({1}, {5}, {6}) duration={2} vibrato={3} elasticity={4}", t.name, punch.x, duration, vibrato, elasticity, punch.y, punch.z));
            return new Tweener { target = t };
        }
    }
}

// ---- VectorGrid (a renderer: prints the forces it is given) ----
public class VectorGrid : MonoBehaviour
{
    public Color m_ThickLineSpawnColor;
    public int gridForceCount;

    /// <summary>
    /// No grid is drawn or deformed; each force is only counted and logged.
    /// </summary>
    public void AddGridForce(Vector3 position, float force, float radius, Color color, bool hasColor)
    {
        gridForceCount++;
        Debug.Log(string.Format(CultureInfo.InvariantCulture, "[VectorGrid] AddGridForce {0} #{1} position={2} force={3} radius={4} color={5} hasColor={6}", name, gridForceCount, position, force, radius, color, hasColor));
    }
}

// ---- Google Mobile Ads ----
public enum GADBannerSize { BANNER }

public class GoogleMobileAdBanner
{
    public readonly int id;
    public readonly TextAnchor anchor;
    public readonly GADBannerSize size;
    public bool IsVisible { get; private set; } = true;
    public event Action<GoogleMobileAdBanner> OnLoadedAction;

    internal GoogleMobileAdBanner(int id, TextAnchor anchor, GADBannerSize size) { this.id = id; this.anchor = anchor; this.size = size; }

    public void Show() { IsVisible = true; Debug.Log("[GoogleMobileAd] banner " + id + " Show"); }
    public void Hide() { IsVisible = false; Debug.Log("[GoogleMobileAd] banner " + id + " Hide"); }
    public void Refresh() { Debug.Log("[GoogleMobileAd] banner " + id + " Refresh"); OnLoadedAction?.Invoke(this); }
}

public static class GoogleMobileAd
{
    public static readonly List<GoogleMobileAdBanner> Banners = new List<GoogleMobileAdBanner>();
    public static bool IsInited { get; private set; }
    public static bool IsInterstitialReady { get; private set; }
    public static int InterstitialsShown { get; private set; }
    public static event Action OnInterstitialClosed;

    public static void Init() { IsInited = true; Debug.Log("[GoogleMobileAd] Init"); }

    public static void LoadInterstitialAd() { IsInterstitialReady = true; Debug.Log("[GoogleMobileAd] LoadInterstitialAd"); }

    /// <summary>
    /// No ad is displayed here; a loaded interstitial is counted and the closed event fires
    /// straight away, inside this call.
    /// </summary>
    public static void ShowInterstitialAd()
    {
        if (!IsInterstitialReady) { Debug.Log("[GoogleMobileAd] ShowInterstitialAd: no interstitial loaded"); return; }
        IsInterstitialReady = false;
        InterstitialsShown++;
        Debug.Log("[GoogleMobileAd] ShowInterstitialAd #" + InterstitialsShown + " (closed by the user)");
        OnInterstitialClosed?.Invoke();
    }

    public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        var b = new GoogleMobileAdBanner(Banners.Count + 1, anchor, size);
        Banners.Add(b);
        Debug.Log("[GoogleMobileAd] CreateAdBanner " + b.id + " " + anchor + " " + size);
        return b;
    }

    internal static void Reset() { Banners.Clear(); IsInited = false; IsInterstitialReady = false; InterstitialsShown = 0; OnInterstitialClosed = null; }
}

// ---- Unity Ads ----
namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool Ready = true;
        public static ShowResult Result = ShowResult.Finished;
        /// <summary>
        /// In Unity Ads this reports whether the current platform is supported; this stub always
        /// gives true.
        /// </summary>
        public static bool isSupported => true;
        public static bool isInitialized { get; private set; }
        public static int ShowCount { get; private set; }

        public static void Initialize(string gameId) { isInitialized = true; Debug.Log("[Advertisement] Initialize " + gameId); }

        /// <summary>
        /// Readiness in this stub comes from initialisation and the static Ready flag that code can
        /// set, not from any loaded ad.
        /// </summary>
        public static bool IsReady() => isInitialized && Ready;

        /// <summary>
        /// In Unity Ads the result callback fires after the ad has played; this stub invokes it at
        /// once with the preset Result, or Failed when not ready, and counts every call even when
        /// it fails.
        /// </summary>
        public static void Show(string placementId, ShowOptions options)
        {
            var result = IsReady() ? Result : ShowResult.Failed;
            ShowCount++;
            Debug.Log("[Advertisement] Show " + placementId + " -> " + result);
            options?.resultCallback?.Invoke(result);
        }

        internal static void Reset() { Ready = true; Result = ShowResult.Finished; isInitialized = false; ShowCount = 0; }
    }
}

// ---- Google Analytics ----
namespace SA.Analytics.Google
{
    public class AnalyticsClient
    {
        public void SendScreenHit(string screenName)
        {
            Manager.ScreenHits.Add(screenName);
            Debug.Log("[Analytics] SendScreenHit " + screenName);
        }
    }

    public static class Manager
    {
        public static readonly List<string> ScreenHits = new List<string>();
        public static AnalyticsClient Client { get; } = new AnalyticsClient();

        public static void StartTracking() { Debug.Log("[Analytics] StartTracking"); }

        internal static void Reset() { ScreenHits.Clear(); }
    }
}

// ---- Ultimate Mobile share ----
public static class UM_ShareUtility
{
    public static readonly List<string> Shares = new List<string>();

    public static void ShareMedia(string caption, string message)
    {
        string line = "[UM_ShareUtility] ShareMedia caption=\"" + caption + "\" message=\"" + message + "\"";
        Shares.Add(line);
        Debug.Log(line);
    }

    internal static void Reset() => Shares.Clear();
}
