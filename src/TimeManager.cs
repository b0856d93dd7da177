/*
 * Sets the global time scale through a static instance; the integer parameter allows only whole
 * values such as 0 or 1.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour {

    public static TimeManager instance_;

    void Awake()
    {
        instance_ = this;
    }

    public void TimeScale(int scale)
    {
        Time.timeScale = scale;
    }	
}
