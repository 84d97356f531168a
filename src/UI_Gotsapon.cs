/*
 * Shows a gotsapon machine's prize grid and spends baubles to draw from it. Init stores the
 * Gotsapon and pops each cell in with staggered scale tweens. It renders each item on its own
 * material copy, greys out items the machine cannot give, and shows the player's bauble count. Get
 * checks the count against numberOfBaubles, consumes them, calls Gimme and closes; cancel closes
 * and calls Exit.
 */
using UnityEngine;
using Prime31.ZestKit;
using Rewired;
using TMPro;
using UnityEngine.UI;

public class UI_Gotsapon : UI_Panel, IRecordInstance
{
    public static UI_Gotsapon instance;
    Gotsapon g;
    public GameObject[] cells;
    public EaseType animationEase;
    public Transform payBtns;
    public TMP_Text tokenText;
    
    public const float animationDelay = 0.05f;
    
    public RenderUIMesh gummiesIcon;
    public TMP_Text playerMoney;
    
    public AltButtonJuice2 getButton;
    public Shader noGetShader;
    public Sprite noGetTexture;

    public const int numberOfBaubles = 5;
    
    public void RecordInstance()
    {
        instance = this;
    }

    public void Init(Gotsapon got)
    {
        g = got;

        // The get button is disabled up front when the player holds fewer baubles than the cost;
        // Get still repeats the check with a message.
        if (numberOfBaubles > NumberOfBaubles())
        {
            getButton.Disable(true);
        }
        
        for (int i = 0; i < cells.Length; i++)
        {
            cells[i].transform.localScale = Vector3.zero;
            // Cell 0 starts after 0.4 s and the rest after i times 0.05, e.g. cell 3 at 0.15 s;
            // the tween ignores the time scale.
            cells[i].transform.ZKlocalScaleTo(Vector3.one, 0.5f).
                setIsTimeScaleIndependent().setEaseType(animationEase).
                setDelay(i==0 ? 0.4f : i*animationDelay).start();
            
            RenderUIMesh render = cells[i].transform.Find("icon").GetComponent<RenderUIMesh>();
            // Cells map onto possibleItems by the same index.
            CollectableItem item = g.possibleItems.items[i] as CollectableItem;

            // A new material for each cell, so the texture and shader changes below don't touch
            // the shared swatch.
            Material m = Object.Instantiate(GraphicsLibrary.Get().biggerSwatch);

            bool noGet = !g.CanBeGot(item);

            if (noGet)
            {
                cells[i].GetComponent<Image>().sprite = noGetTexture;
            }

            if (item.useReplacementTexture)
                m.mainTexture = item.GetTexture();

            if (noGet)
            {
                m.shader = noGetShader;
            }
            
            render.Render(item.GetUIMesh(), m);

            foreach (var text in cells[i].transform.GetComponentsInChildren<TMP_Text>())
            {
                // The first cell's name is framed by asterisk lines above and below.
                string n = i == 0 ? "*\nobjectName\n*" : "objectName";
                text.text = n.Replace("objectName", item.DisplayName(false));
            }
        }

        gummiesIcon.Render(bauble.GetUIMesh(), GraphicsLibrary.Get().biggerSwatch);

        int baubleCount = InventoryManager.PlayerInv().HowManyOfThis(bauble);
        playerMoney.text = $"{baubleCount} {bauble.DisplayName(true)}";
    }

    public override void OnPanelIsClosing()
    {
        foreach (RenderUIMesh renderer in GetComponentsInChildren<RenderUIMesh>())
        {
            renderer.End(animationDelay);
        }
    }

    public CollectableItem bauble
    {
        get
        {
            return FullItemLibrary.Get().GetItemByUUID("fdb240eac1fd3bf408d26c109d700fab");
        }
    }

    public int NumberOfBaubles()
    {
        return InventoryManager.PlayerInv().HowManyOfThis(bauble);
    }
    
    public void Get()
    {
        if (NumberOfBaubles() == 0)
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_InfoDialog>().ShowText(TextLibrary.Get().gotsapon_noToken.ToString(new string[] { bauble.DisplayName(true) }));
            return;
        }
        
        // Having zero baubles and having too few show different messages, and both leave the
        // inventory untouched.
        if (NumberOfBaubles() < numberOfBaubles)
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_InfoDialog>().ShowText(TextLibrary.Get().gotsapon_notEnoughToken.ToString(new string[] { bauble.DisplayName(true) }));
            return;
        }
        
        // Tokens are consumed before Gimme, then the panel closes.
        InventoryManager.PlayerInv().ConsumeThis(bauble, numberOfBaubles);
        
        g.Gimme();
        BeginClose();
    }

    void Update()
    {
        if (closing)
        {
            return;
        }
        InputController inpController;
        Rewired.Player user;
        InputController.GetInputObjects(out inpController, out user);

        if (inpController.CancelBtn(user))
        {
            BeginClose();
            g.Exit();
        }
    }
}
