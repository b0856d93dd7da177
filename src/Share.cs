/*
 * Captures the screen and passes it to another Android app. share starts the coroutine only when
 * no capture is running. The coroutine swaps two object sets, waits for the end of frame, reads
 * the screen into a texture and restores the objects. It then writes a timestamped PNG to
 * persistent storage and, outside the editor, sends it with a score text through an ACTION_SEND
 * intent.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class Share : MonoBehaviour
{

    /// <summary>
    /// Blocks overlapping captures while the coroutine runs.
    /// </summary>
    bool isProcessing = false;

    public GameObject[] objectsToDisable;
    public GameObject[] objectsToEnable;

    void Start()
    {

    }

    public void share()
    {
        if (!isProcessing)
        {
            StartCoroutine(ShareScreenshot());
        }

    }
    public IEnumerator ShareScreenshot()
    {

        // Read before any wait, so the text shows the score at the moment of the tap, truncated to
        // int.
        int score = (int)GameManager.Game_Score;

        isProcessing = true;
        // The sets are swapped so the screenshot shows objectsToEnable instead of
        // objectsToDisable, then swapped back right after the pixels are read.
        foreach (GameObject obj in objectsToDisable)
        {
            obj.SetActive(false);
        }
        foreach (GameObject obj in objectsToEnable)
        {
            obj.SetActive(true);
        }
        // ReadPixels needs the finished frame, so the capture waits for the end of frame.
        yield return new WaitForEndOfFrame();

        // Create a texture the size of the screen, RGB24 format
        int width = Screen.width;
        int height = Screen.height;
        // The last argument requests mipmaps.
        Texture2D screenTexture = new Texture2D(width, height, TextureFormat.RGB24, true);

        // Read screen contents into the texture
        screenTexture.ReadPixels(new Rect(0.0f, 0.0f, Screen.width, Screen.height), 0, 0);
        screenTexture.Apply();

        foreach (GameObject obj in objectsToEnable)
        {
            obj.SetActive(false);
        }
        foreach (GameObject obj in objectsToDisable)
        {
            obj.SetActive(true);
        }
        // The PNG bytes are taken first, so the texture can be destroyed before the file write.
        byte[] dataToSave = screenTexture.EncodeToPNG();
        Destroy(screenTexture);

        // Save the screenshot to Application.persistentDataPath
        string destination = Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
        File.WriteAllBytes(destination, dataToSave);

        // In the editor the file is written but no intent is sent.
        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "My score on #neon: " + score + " http://link.example/game");
            intentObject.Call<AndroidJavaObject>("setType", "image/png");

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

            currentActivity.Call("startActivity", intentObject);
        }
        // Cleared before the final yield, so a new share can start right away.
        isProcessing = false;

        yield return new WaitForEndOfFrame();
    }
}
