using UnityEngine;

/// <summary>
/// Frames per second of unscaled time, measured over half a second.
/// </summary>
public class HUDFPS : MonoBehaviour
{
    public static float fps;
    private float updateInterval = 0.5f;
    private float elapsed;
    private int frames;

    void Update()
    {
        elapsed += Time.unscaledDeltaTime;
        frames++;
        if (elapsed >= updateInterval)
        {
            fps = frames / elapsed;
            elapsed = 0;
            frames = 0;
        }
    }
}
