/*
 * Counts down gameTime seconds from the moment this component started, shows the remainder as
 * two-digit minutes and seconds, and fails the level through game_Manager when it reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    float elapsed = 0.0f;
    float startTime = 0;
    public float gameTime;
    public float RemainingTime;
    public Text mins, secs;
    public GameObject gameManager;

    void Start()
    {
        startTime = Time.time;
    }
    void LateUpdate()
    {
        elapsed = Time.time - startTime;

        RemainingTime = gameTime - elapsed;

        if (RemainingTime < 0)
            RemainingTime = 0;

        int minutes = Mathf.FloorToInt(RemainingTime / 60F);
        // Example: with gameTime 125 and 10.4 seconds elapsed, 114.6 remain, shown as 01 and 54.
        int seconds = Mathf.FloorToInt(RemainingTime - minutes * 60);

        mins.text = string.Format("{00:00}", minutes);
        secs.text = string.Format("{00:00}", seconds);
        if (RemainingTime <= 0)
        {
            gameManager.GetComponent<game_Manager>().completedButWaiting = false;
            gameManager.GetComponent<game_Manager>().LevelFailed();
        }
    }
}
