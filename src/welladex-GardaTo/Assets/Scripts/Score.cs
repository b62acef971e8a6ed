/*
 * Adds one point per interval and turns the score into difficulty. DifficultValue is
 * sqrt(score)/50; it is published as speedGameAscent and subtracted from the one-second interval.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
    public Text ScoreTxt;
    int score;
    public static float speedGame = 1f;
    public static float staticspeedGame;
    public static float speedGameAscent = 0f;
    public double DifficultValue;
    WaitForSecondsRealtime timeSpeed;
    void Start()
    {
        staticspeedGame = speedGame = 1f;
    }
    // Update is called once per frame
    void Update()
    {
        speedGameAscent = 0f + (float)DifficultValue;
        speedGame = staticspeedGame - (float)DifficultValue;
        timeSpeed = new WaitForSecondsRealtime(speedGame);
        // Example: score 100 gives 10/50 = 0.2, so the interval becomes 0.8 s, applied from the
        // next frame.
        DifficultValue = Mathf.Sqrt(score) / 50;
    }
    private void FixedUpdate()
    {
        ScoreTxt.text = score.ToString();
        if (canAddPoint)
        {
            StartCoroutine("AddPoint");
        }
        canAddPoint = false;
    }
    /// <summary>
    /// Cleared right after a coroutine starts and set again when it adds its point, so only one
    /// AddPoint runs at a time.
    /// </summary>
    bool canAddPoint = true;
    IEnumerator AddPoint()
    {
        yield return timeSpeed;
        score += 1;
        canAddPoint = true;
    }
}
