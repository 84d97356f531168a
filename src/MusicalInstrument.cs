/*
 * Plays an instrument sound every soundInterval seconds, starting soundDelay seconds after Awake,
 * until this object is destroyed. For a drum, Awake also builds the drum mesh and attaches it to
 * the Spine bone of the player's world instance. OnDestroy removes that mesh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NewCancel;

public class MusicalInstrument : MonoBehaviour
{
    public InstrumentType instrumentType;
    public float soundInterval = 1f;
    public float soundDelay;
    NewNewTest stickBooper;

    [HeaderAttribute("Instrument Specific")]
    public Mesh drumMesh; //oh my gosh having to separate these 2 is so stupid but dangit it works now!
    GameObject drum;

    private void Awake()
    {
        stickBooper = GetComponent<NewNewTest>();
        if (instrumentType == InstrumentType.Drum)
        {
            Transform spine = PlayerCreator.worldInstance.GetBone("Spine");
            drum = HelperMonkey.MakeMesh_CustomMaterial(drumMesh, GraphicsLibrary.Get().biggerSwatch);
            // worldPositionStays is false, so the local position and scale below are taken
            // relative to the bone.
            drum.transform.SetParent(spine, false);
            drum.transform.localScale = Vector3.one * 50f;
            drum.transform.localPosition = new Vector3(0f, -.17f, .49f);
        }
        StartCoroutine(BoopLoop());
    }



    IEnumerator BoopLoop()
    {
        yield return new WaitForSeconds(soundDelay);
        // Never ends by itself; StopAllCoroutines or destroying the object stops it.
        while (true)
        {
            Boop();
            yield return new WaitForSeconds(soundInterval);
        }
    }

    void Boop()
    {
        // Each enum value plays its own clip from AudioLibrary.
        switch (instrumentType)
        {
            case InstrumentType.Drum:
                AudioLibrary.Get().drum.Play();
                break;
            case InstrumentType.Maraca:
                AudioLibrary.Get().maraca.Play();
                break;
        }
    }

    private void OnDestroy()
    {
        // The drum is parented to the player's bone, not to this object, so it must be destroyed
        // explicitly.
        if (drum != null)
        {
            Destroy(drum);
        }
        StopAllCoroutines();
    }

    public enum InstrumentType
    {
        Drum,
        Maraca
    }
}
