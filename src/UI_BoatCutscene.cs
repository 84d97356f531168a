using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// The screen of the intro's boat ride (NewBoatCutscene): the boatman's lines, shown over the boat one after
/// another, then the jump to the island with the title, then the end of the ride. Confirm moves to the next
/// line at once.
/// </summary>
public class UI_BoatCutscene : UI_Panel, IRecordInstance
{
    public static UI_BoatCutscene instance;

    public TMP_Text caption;
    /// <summary>
    /// Where the caption sits over the boat, in world units.
    /// </summary>
    public Vector3 captionOffset = new Vector3(0f, 3f, 0f);
    public float secondsPerLine = 4f;
    public float secondsAfterJump = 5f;

    static TextObject[] lines;

    Transform boat;

    public void RecordInstance()
    {
        instance = this;
    }

    public void Play(Transform boatToFollow)
    {
        boat = boatToFollow;
        StartCoroutine(Ride());
    }

    IEnumerator Ride()
    {
        if (lines == null)
        {
            lines = new TextObject[]
            {
                TextObject.Create("UI_BoatCutscene/line0", "Not far now!"),
                TextObject.Create("UI_BoatCutscene/line1", "Badgetown's just past these clouds."),
                TextObject.Create("UI_BoatCutscene/line2", "Hold on tight!"),
            };
        }

        for (int i = 0; i < lines.Length; i++)
        {
            caption.text = lines[i].ToString();
            yield return WaitOrConfirm(secondsPerLine);
        }
        caption.text = "";

        NewBoatCutscene.instance.Jump();
        yield return WaitOrConfirm(secondsAfterJump);

        NewBoatCutscene.instance.End();
        BeginClose();
    }

    /// <summary>
    /// Waits the seconds (unscaled, as the game is in its cutscene state) or until confirm is pressed.
    /// </summary>
    IEnumerator WaitOrConfirm(float seconds)
    {
        // A frame first, so the press that skipped the last wait does not skip this one.
        yield return null;
        for (float t = 0f; t < seconds; t += Time.unscaledDeltaTime)
        {
            InputController.GetInputObjects(out InputController input, out Rewired.Player player);
            if (input.ConfirmButton(player))
            {
                yield break;
            }
            yield return null;
        }
    }

    void LateUpdate()
    {
        if (boat == null || Camera.main == null)
        {
            return;
        }
        caption.transform.position = Camera.main.WorldToScreenPoint(boat.position + captionOffset);
    }
}
