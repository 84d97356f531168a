/*
 * A countdown driven by OnTick calls. StartTimer sets the total and remaining time. The
 * no-argument OnTick measures time since the last tick in scaled or unscaled time, as respectPause
 * selects. An infinite length never finishes and reports 0% complete.
 */
using UnityEngine;

public class Timer 
{
    public bool respectPause = true;
    public float timeLeft;
    public float totalTime;
    public bool active;
    public bool isInfinite;
    float lastTime = 0f;

    public void StartTimer(float pTimerLength, bool pRespectPause)
    {
        isInfinite = float.IsPositiveInfinity(pTimerLength);
        totalTime = pTimerLength;
        timeLeft = totalTime;
        respectPause = pRespectPause;
        // Scaled time stops when timeScale is 0, so a timer that respects pause stops counting
        // then.
        lastTime = respectPause ? Time.time : Time.unscaledTime;
        active = true;
    }

    public void StartTimer(float timerLength)
    {
        isInfinite = float.IsPositiveInfinity(timerLength);
        totalTime = timerLength;
        timeLeft = totalTime;
        // This overload keeps the current respectPause, for example one set earlier by Configure.
        lastTime = respectPause ? Time.time : Time.unscaledTime;
        active = true;
    }

    public void Configure(bool respectPause)
    {
        this.respectPause = respectPause;
    }

    public float GetCompletePercent()
    {
        if (isInfinite) return 0f;
        float leftovers = totalTime - timeLeft;
        // Works out to 1 - timeLeft/totalTime. Example: total 10 with 4 left gives 0.6.
        return Mathf.Clamp01(1f - ((totalTime - leftovers) / totalTime));
    }

    public void OnTick(float deltaTime)
    {
        if (isInfinite) return;
        // Clamping keeps timeLeft within 0..totalTime, even for a negative delta.
        timeLeft = Mathf.Clamp(timeLeft - deltaTime, 0f, totalTime);
    }

    public void OnTick()
    {
        float time = respectPause ? Time.time : Time.unscaledTime;
        float delta = time - lastTime;
        lastTime = time;
        OnTick(delta);
    }

    public bool IsFinished()
    {
        if (isInfinite) return false;
        // Also updates active, so active goes false only once IsFinished has seen no time left.
        active = timeLeft > 0;
        return !active;
    }
}
