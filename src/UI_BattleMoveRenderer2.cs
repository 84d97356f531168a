/*
 * Draws one move onto a card, in 3D on mesh renderers or in 2D on UI images, depending on
 * threeDee. The 3D path looks up the move's card template, writes the texts, and fills five
 * per-card material copies that it creates once and reuses on later renders. For shiny templates
 * it also runs an endless coroutine that slides a highlight across the card. Both paths write
 * moveName, moveDesc and actionPoints.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

//Responsible for rendering a card.
//In battle, this limits itself to MOVES. 
public class UI_BattleMoveRenderer2 : MonoBehaviour
{
    public bool threeDee = false;


    [Header("3D stuff")]
    public TMP_Text moveName;
    public TMP_Text moveDesc;
    public TMP_Text actionPoints;
    public TMP_Text turns;
    

    public MeshRenderer card;
    public MeshRenderer graphic;
    public MeshRenderer back;
    public MeshRenderer strip;
    public MeshRenderer cornerBit;
    public MeshRenderer shiny;
    public MeshRenderer turnsBit;
    public MeshRenderer otugBit;

    //materials we instance and then apply card art to
    public Material materialToInstance;
    /// <summary>
    /// Slots: 0 card face, also shared by turnsBit and otugBit; 1 move graphic; 2 strip colour; 3
    /// back; 4 shiny overlay.
    /// </summary>
    Material[] materials;
    public Material colorMaterial;
    public Shader greyOutShader;
    

    [Header("2D stuff")]
    public UnityEngine.UI.Image twoDee_moveNameBG;
    public UnityEngine.UI.RawImage twoDee_moveGraphic;
    public UnityEngine.UI.Image twoDee_cardBG;
    public Material shinyMaterial;
    public TMP_Text otugText;

    BattleLibrary.CardTemplate template;

    public void Render(BattleMove_New move, bool greyOut, MoveInBattle moveID, int moveLevel) {
        if (threeDee) {
            Render3D(move, greyOut, moveID, moveLevel);
        } else {
            Render2D(move, greyOut, moveID, moveLevel);
        }
    }

    public void Render3D(BattleMove_New move, bool greyOut, MoveInBattle moveID, int moveLevel) {
        bool otug = move.cardType == BattleMove_New.CardType.oneTimeUseGeneric;
        // move.template indexes BattleLibrary's cardTemplates, and the result is kept in the
        // template field.
        template = BattleLibrary.Get().cardTemplates[move.template];

        moveName.text = move.visualName_obj;
        //if moveID is null, ignore leveling and just grab straight off 0.
        moveDesc.text = move.GetDescription(moveID, moveLevel);
        moveDesc.color = template.textColor;
        int turnThreshold = move.OccupiesOobletForTurns(moveID);
        // Example: a threshold of 2 puts "2" where [x] stands, reading as 2 turns; below 1 the
        // text is empty and the turns badge is hidden further down.
        turns.text = turnThreshold < 1 ? "" :"<voffset=-0.1em><size=130%><b>[x]</b><size=100%><voffset=0em> turns".Replace("[x]", turnThreshold.ToString());
        otugText.text = otug?"one-time": "";
        //if moveID is null, ignore leveling and just grab straight off 0.
        int ap = moveID == null?move.GetLvl(moveLevel).ap: moveID.GetBeatsCost();
        actionPoints.text = ap.ToString();
        
        //to avoid weirdness with sharedMaterials, always create these new gamebjects.
        if (materials == null || materials.Length==0) { 
            materials = CreateMaterials();
        }

        shiny.gameObject.SetActive(template.shiny);

        //fill the materials with stuff
        materials[0].mainTexture = template.texture;
        // greyOut only swaps shaders; textures and colours are still set either way.
        materials[0].shader = greyOut?greyOutShader:materialToInstance.shader;
        materials[1].mainTexture = move.graphic;
        materials[1].shader = greyOut ? greyOutShader : materialToInstance.shader;
        materials[1].SetTextureOffset("_MainTex", new Vector2(0, 0));
        materials[1].SetTextureScale("_MainTex", new Vector2(1, 1));

        materials[2].shader = greyOut ? greyOutShader : colorMaterial.shader;
        materials[2].color = template.stripColor;
        materials[3].shader = greyOut ? greyOutShader : materialToInstance.shader;
        materials[3].mainTexture = template.back;

        card.sharedMaterial = materials[0];
        graphic.sharedMaterial = materials[1];
        strip.sharedMaterial = materials[2];
        //for some reason sharedMaterial wasn't working here
        back.material = materials[3];

        turnsBit.sharedMaterial = materials[0];
        turnsBit.transform.parent.gameObject.SetActive(turnThreshold >= 1);
        otugBit.sharedMaterial = materials[0];
        otugBit.gameObject.SetActive(otug);



        if (template.shiny) {
            shiny.sharedMaterial = materials[4];
            materials[4].mainTextureOffset = new Vector2(0.5f, 0);

            // Stopping first keeps repeated renders from stacking shimmer loops; it also stops any
            // other coroutine running on this component.
            StopAllCoroutines();
            StartCoroutine(ShinyRoutine());
        }

    }
    IEnumerator ShinyRoutine() {
        // Waits a random 2 to 6 seconds before each shimmer, looping until the coroutine is
        // stopped.
        yield return new WaitForSeconds(Random.Range(2f, 6f));
        while (true) {
            yield return StartCoroutine(Shimmer());
            yield return new WaitForSeconds(Random.Range(2f, 6f));
        }
    }
    IEnumerator Shimmer() {
        float x = 0;

        while (x < 1) {
            // At 0.25 per second x reaches 1 in about 4 seconds, sliding the offset from 0.5 to
            // 1.5.
            x += Time.deltaTime * 0.25f;
            materials[4].mainTextureOffset = new Vector2(x + 0.5f, 0);
            yield return null;
        }
    }

    public Material[] CreateMaterials() {
        return new Material[] { 
            //these need to be unique because we write different materials to them.
            Instantiate<Material>(materialToInstance),
            Instantiate<Material>(materialToInstance),
            Instantiate<Material>(colorMaterial),
            Instantiate<Material>(materialToInstance),
            Instantiate<Material>(shinyMaterial)};
    }

    public void Render2D(BattleMove_New move, bool greyOut, MoveInBattle moveID, int moveLevel) {
        // Any non-zero level, such as 1, uses the foil background.
        bool foil = moveLevel != 0;
        moveName.text = move.visualName_obj;
        //if moveID is null, ignore leveling and just grab straight off 0.
        moveDesc.text = move.GetDescription(moveID, moveLevel);
        //if moveID is null, ignore leveling and just grab straight off 0.
        int ap = moveID == null ? move.GetLvl(moveLevel).ap : moveID.GetBeatsCost();
        actionPoints.text = ap.ToString();
        twoDee_cardBG.sprite = foil? BattleLibrary.Get().cardBg_twoDee_foil:BattleLibrary.Get().cardBg_twoDee;
        twoDee_moveNameBG.color = move.GetMoveColor();
        twoDee_moveGraphic.texture = move.graphic;
    }


}
