/*
 * Drives a frost overlay from the TippyTop event chain's coldness. Each frame that value sets the
 * material's _Erosion property and, through alphaFade, the image's alpha. Nothing changes while no
 * event chain exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_TippyTop : UI_Panel, IRecordInstance
{
    public static UI_TippyTop instance;

    public Image imgScreenFrost;
    
    public AnimationCurve alphaFade;
    
    private Material mRuntimeMat;
    
    public void RecordInstance()
    {
        instance = this;
    }

    private void Awake()
    {
        // A per-instance copy, so setting _Erosion does not alter the shared material.
        mRuntimeMat = new Material(imgScreenFrost.material);
        imgScreenFrost.material = mRuntimeMat;
    }

    private readonly int mPropHash = Shader.PropertyToID("_Erosion");
    
    private void Update()
    {
        if (EventChain_TippyTop.instance == null)
        {
            return;
        }
        
        float coldness = EventChain_TippyTop.GetColdness();
        mRuntimeMat.SetFloat(mPropHash, coldness);
        Color frostColor = imgScreenFrost.color;
        frostColor.a = alphaFade.Evaluate(coldness);
        imgScreenFrost.color = frostColor;
    }
}
