/*
 * A HUD clock, refreshed each frame. It turns the hand by the fraction of the day elapsed, out of
 * 1440 ticks. It also sets the day label and the weather icon for today's tag and day or night. It
 * shows the sleep alerts too. A "sleep soon" popup is shown at most once until
 * SleeperBed.NoSleepWindow clears the WorldManager flag.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ModularClock : MonoBehaviour
{
    public TMP_Text day;
    public Transform clockHand;
    public Image weather;
    public Sprite rainyNight, rainyDay, sunnyNight, sunnyDay, stormyNight, stormyDay, snowyDay, snowyNight;
    public GameObject sleepSoonAlert, sleepyAlert;

    public float timeOffset;
    // Update is called once per frame
    void Update()
    {
        // While the game runs, the float tick count gives smooth movement; otherwise the
        // whole-tick time of day is used.
        float dayPercent = ServiceSingleton<GameManager>.I().ticksAsFloat / 1440f;

        if (!ServiceSingleton<GameManager>.I().gameRunning)
        {
            dayPercent = (float)ServiceSingleton<GameManager>.I().timeOfDayInTicks;
            dayPercent /= 1440f;
        }

        // The angle falls as the day goes on. With a zero offset, 360 ticks gives 0.25, then 0.75,
        // then 270 degrees.
        dayPercent = 1f - dayPercent;
        dayPercent += timeOffset;
        clockHand.transform.localEulerAngles = new Vector3(0f, 0f, 360f * dayPercent);
        DayIs(ServiceSingleton<GameManager>.I().day);
        WeatherIcon();

        bool sleepyHours = SleeperBed.SleepWindow_LateNight();
        // The late-night alert shows only while the window is open and the time of day is at most
        // 60 ticks.
        if (sleepyHours && ServiceSingleton<GameManager>.I().timeOfDayInTicks > 60*1)
        {
            sleepyHours = false;
        }
        sleepyAlert.SetActive(sleepyHours);

        sleepSoonAlert.SetActive(SleeperBed.SleepSoon());

        // alertedToday_sleepSoon stops the popup from firing every frame while SleepSoon stays
        // true.
        if (SleeperBed.SleepSoon() && !ManagerSingleton<WorldManager>.I().alertedToday_sleepSoon)
        {
            ManagerSingleton<WorldManager>.I().alertedToday_sleepSoon = true;
            ManagerSingleton<UIManager>.I().GetPanel<UI_BetterLittleAlert>().Go(TextObject.Create("UI_HUD/energyAlert0", "Go to sleep soon so you won't be drowsy tomorrow").ToString(), 100f, "", 3, 5f);
        }
        if (SleeperBed.NoSleepWindow())
        {
            ManagerSingleton<WorldManager>.I().alertedToday_sleepSoon = false;
        }
    }

    void WeatherIcon()
    {
        bool isNight = ServiceSingleton<GameManager>.I().IsNight();
        switch (ServiceSingleton<GameManager>.I().todayTag)
        {
            case GameManager.DayTag.rainy:
                weather.sprite = isNight ? rainyNight : rainyDay;
                break;
            case GameManager.DayTag.stormy:
                weather.sprite = isNight ? stormyNight : stormyDay;
                break;
            case GameManager.DayTag.snowy:
                weather.sprite = isNight ? snowyNight : snowyDay;
                break;
            // Any tag other than rainy, stormy or snowy uses the sunny sprites.
            default:
                weather.sprite = isNight ? sunnyNight : sunnyDay;
                break;
            
        }
    }

    private void Awake()
    {
       // Sets the icon before the first Update, so no wrong sprite shows for a frame.
       WeatherIcon();
    }

    public void DayIs(int d)
    {
        day.text = HelperMonkey.DayToString(d);
    }
}
