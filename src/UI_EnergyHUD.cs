/*
 * Updates the energy HUD every frame. It turns the clock hand from the game's ticks, writes the
 * day label and swaps the weather sprite by day tag and by night. It also refreshes the energy and
 * stamina meters through the EnergyMeter and toggles the sleep alerts. The sleep-soon pop-up fires
 * once per sleep window: a WorldManager flag is set when the alert fires and cleared when
 * SleeperBed reports no sleep window.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UI_EnergyHUD : UI_Panel, IRecordInstance
{
    public static UI_EnergyHUD instance;
    public TMP_Text day;
    public Transform clockHand;
    public Image weather;

    public EnergyMeter energyMeterrr;

    public Sprite rainyNight, rainyDay, sunnyNight, sunnyDay;
    public Sprite stormyNight, stormyDay, snowyDay, snowyNight;

    public GameObject sleepSoonAlert;
    public GameObject  sleepyAlert;

    public float timeOffset = 0f;

    public void RecordInstance()
    {
        instance = this;
    }
    public override float fontSizeScale => 1.3f;
    public override int panelSizeScale => 130;

    void Update()
    {
        // Fraction of the day elapsed; while the game is not running, timeOfDayInTicks is used
        // instead of ticksAsFloat.
        float t = ServiceSingleton<GameManager>.I().ticksAsFloat / GameManager.ticksPerDay;
        if (!ServiceSingleton<GameManager>.I().gameRunning)
        {
            t = ServiceSingleton<GameManager>.I().timeOfDayInTicks * 1f;
            t = t/ GameManager.ticksPerDay;
        }

        // Inverted, then shifted by timeOffset; e.g. a quarter day elapsed with zero offset gives
        // t = 0.75 and a 270 degree Z rotation.
        t = 1f - t;
        t += timeOffset;

        // Calculate rotation based on time (fraction of the day)
        float euler = t * 360.0f;  
        clockHand.transform.localEulerAngles = new Vector3(0, 0, euler);  // Update clock hand rotation
        
        DayIs(ServiceSingleton<GameManager>.I().day);
        WeatherIcon();
        EnergyMeter();
        StaminaMeter();
        
        bool late = SleeperBed.SleepWindow_LateNight();
        // The late-night alert stays hidden once timeOfDayInTicks passes 60, even if SleeperBed
        // still reports the late-night window.
        if (late && ServiceSingleton<GameManager>.I().timeOfDayInTicks > 60)
        {
            late = false;
        }
        sleepyAlert.SetActive(late);
        sleepSoonAlert.SetActive(SleeperBed.SleepSoon());
        
        // The flag stops the pop-up repeating every frame until it is cleared below.
        if (SleeperBed.SleepSoon() && ManagerSingleton<WorldManager>.I().alertedToday_sleepSoon == false)
        {
            ManagerSingleton<WorldManager>.I().alertedToday_sleepSoon = true;
            
            ManagerSingleton<UIManager>.I().GetPanel<UI_BetterLittleAlert>().Go(
                TextObject.Create("UI_HUD/energyAlert0", "Go to sleep soon so you won't be drowsy tomorrow").ToString());
        }

        // Re-arms the pop-up for the next sleep-soon window.
        if (SleeperBed.NoSleepWindow())
        {
            ManagerSingleton<WorldManager>.I().alertedToday_sleepSoon = false;
        }
    }
    
    public static void CloseInstance()
    {
        if (instance != null)
        {
            instance.BeginClose();
        }
    }
    
    
    public void StaminaMeter(bool hardSet = false)
    {
        energyMeterrr.StaminaMeter(hardSet);
    }
    
    public void EnergyMeter(bool hardSet = false)
    {
        energyMeterrr.Refresh(hardSet);
    }

    void WeatherIcon()
    {
        bool isNight = ServiceSingleton<GameManager>.I().IsNight();

        // Any tag other than rainy, stormy or snowy uses the sunny pair.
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
            default:
                weather.sprite = isNight ? sunnyNight : sunnyDay;
                break;
        }
    }
    
    void Awake()
    {
        WeatherIcon();
        // Awake passes hardSet true, while Update calls with the default false.
        StaminaMeter(true);
        EnergyMeter(true);
    }

    public void DayIs(int d)
    {
        day.text = HelperMonkey.DayToString(d);
    }
}
