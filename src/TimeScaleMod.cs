/*
 * Two public methods switch Time.timeScale between speedUpTimeScale and normal speed 1.
 */
using UnityEngine;

public class TimeScaleMod : MonoBehaviour
{
    public KeyCode timeSpeedUpKey = KeyCode.Space;
    public int speedUpTimeScale = 5;

    private void Update()
    {
    }

    public void SpeedUpTime()
    {
        Time.timeScale = speedUpTimeScale;
    }

    public void ResetTimeScale()
    {
        Time.timeScale = 1;
    }
}
