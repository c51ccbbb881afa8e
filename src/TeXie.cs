/*
 * Pauses game time by setting Time.timeScale to 0, and resumes it with 1.
 */
using UnityEngine;

public class TeXie : MonoBehaviour
{
    private void TimeJingZhi()
    {
        Time.timeScale = 0;
    }
    private void TimeHuiFu()
    {
        Time.timeScale = 1;
    }
}
