using TMPro;
using UnityEngine;

/// <summary>
/// The HUD while the player mines (Pickaxe_Interactor): how to swing and how to stop, and the energy left.
/// Not modal, so the mining spot keeps the input.
/// </summary>
public class UI_MiningUI : UI_Panel, IRecordInstance
{
    public static UI_MiningUI instance;

    public TMP_Text swingHint;
    public TMP_Text stopHint;
    public TMP_Text energyText;

    static TextObject swing;
    static TextObject stop;
    static TextObject energy;

    public void RecordInstance()
    {
        instance = this;
    }

    public static void CloseIfInstanced()
    {
        if (instance != null && !instance.closing)
        {
            instance.BeginClose();
        }
    }

    void Awake()
    {
        isModal = false;
    }

    void Start()
    {
        if (swing == null)
        {
            swing = TextObject.Create("UI_MiningUI/swing", "click to swing");
            stop = TextObject.Create("UI_MiningUI/stop", "cancel to stop");
            energy = TextObject.Create("UI_MiningUI/energy", "energy: {0}");
        }
        swingHint.text = swing.ToString();
        stopHint.text = stop.ToString();
    }

    void Update()
    {
        energyText.text = energy.ToString(Mathf.FloorToInt(ManagerSingleton<InventoryManager>.I().currentPlayerEnergy).ToString());
    }
}
