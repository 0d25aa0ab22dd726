using UnityEngine;

/// <summary>
/// The countdown of a timed mission. While it runs it goes on below 0, so a late finish can be told.
/// </summary>
public class TimeManager : MonoBehaviour
{
    private float timeLeft;
    private bool running;

    void Update()
    {
        if (running)
            timeLeft -= Time.deltaTime;
    }

    public void StartTimer(float time)
    {
        timeLeft = time;
        running = true;
    }

    public void PauseTimer()
    {
        running = false;
    }

    public void StopTimer()
    {
        running = false;
    }

    public void ResumeTimer()
    {
        running = true;
    }

    public float GetFloatTime()
    {
        return timeLeft;
    }

    /// <summary>
    /// mm:ss of the time left, followed by that many decimals of the second; none below 1.
    /// </summary>
    public string GetFormatedTime(int decimals)
    {
        string formated = ((int)timeLeft / 60).ToString("00") + ":" + ((int)timeLeft % 60).ToString("00");
        if (decimals > 0)
            formated += "." + ((int)(timeLeft % 1 * System.Math.Pow(10, decimals))).ToString().PadLeft(decimals, '0');
        return formated;
    }
}
