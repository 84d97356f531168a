// Stand-in for the input library's action: an id and a name, as ReInput.mapping gives them. All is the
// action table of the set-up (the ids are RewiredConsts.Action's).
using A = RewiredConsts.Action;

namespace Rewired
{
    /// <summary>
    /// Carries only id and name; Rewired's InputAction also has descriptiveName, type, categoryId
    /// and further properties.
    /// </summary>
    public sealed class InputAction
    {
        public int id { get; }
        public string name { get; }

        InputAction(int id, string name)
        {
            this.id = id;
            this.name = name;
        }

        internal static readonly InputAction[] All =
        {
            new InputAction(A.HorizontalMovement, "Horizontal Movement"),
            new InputAction(A.VerticalMovement, "Vertical Movement"),
            new InputAction(A.Sprint, "Sprint"),
            new InputAction(A.NavigateHotbar, "Navigate Hotbar"),
            new InputAction(A.Context1, "Context1"),
            new InputAction(A.Context2, "Context2"),
            new InputAction(A.Context3, "Context3"),
            new InputAction(A.Grumboire, "Grumboire"),
            new InputAction(A.Percision, "Percision"),
            new InputAction(A.Decorate, "Decorate"),
            new InputAction(A.OpenQuest, "Open Quest"),
            new InputAction(A.QuestToggle, "QuestToggle"),
            new InputAction(A.Pause, "Pause"),
            new InputAction(A.UIHorizontal, "UI Horizontal"),
            new InputAction(A.UIVertical, "UI Vertical"),
            new InputAction(A.MenuAction, "MenuAction"),
            new InputAction(A.SplitStack, "SplitStack"),
            new InputAction(A.NavigateTab, "NavigateTab"),
            new InputAction(A.NavigateSubtab, "NavigateSubtab"),
            new InputAction(A.Select, "Select"),
            new InputAction(A.Cancel, "Cancel"),
            new InputAction(A.Scroll, "Scroll"),
            new InputAction(A.EndTurn, "EndTurn"),
            new InputAction(A.FleeBattle, "FleeBattle"),
            new InputAction(A.ArcadeButton1, "ArcadeButton1"),
            new InputAction(A.ArcadeButton2, "ArcadeButton2"),
            new InputAction(A.ArcadeButton3, "ArcadeButton3"),
            new InputAction(A.ArcadeButton4, "ArcadeButton4"),
            new InputAction(A.EditMode, "EditMode"),
            new InputAction(A.DevTools, "DevTools"),
            new InputAction(A.DebugSpeed, "DebugSpeed"),
            new InputAction(A.FreeCamPitch, "FreeCam Pitch"),
            new InputAction(A.FreeCamOrientation, "FreeCam Orientation"),
            new InputAction(A.FreecamPan, "Freecam Pan"),
            new InputAction(A.FreecamRoll, "Freecam Roll"),
            new InputAction(A.FreecamSpeed, "Freecam Speed"),
            new InputAction(A.FreecamZoom, "Freecam Zoom"),
            new InputAction(A.FreecamFreeze, "Freecam Freeze"),
            new InputAction(A.FreecamChangeMode, "Freecam Change Mode"),
            new InputAction(A.FreecamFollow, "Freecam Follow"),
            new InputAction(A.LaunchAlternateFreeCam, "LaunchAlternateFreeCam"),
            new InputAction(A.EndAlternateFreeCam, "EndAlternateFreeCam"),
            new InputAction(A.DigitalBackspace, "DigitalBackspace"),
            new InputAction(A.DigitalSpace, "DigitalSpace"),
            new InputAction(A.DigitalShift, "DigitalShift"),
            new InputAction(A.AlternateFreeCam_toggleUI, "AlternateFreeCam_toggleUI"),
            new InputAction(A.AlternateFreeCam_zoomAxis, "AlternateFreeCam_zoomAxis"),
            new InputAction(A.AlternateFreeCam_strafeX, "AlternateFreeCam_strafeX"),
            new InputAction(A.AlternateFreeCam_strafeY, "AlternateFreeCam_strafeY"),
            new InputAction(A.AlternateFreeCam_zoomIn_keyboardOnly, "AlternateFreeCam_zoomIn_keyboardOnly"),
            new InputAction(A.AlternateFreeCam_strafeX_keyboardOnly, "AlternateFreeCam_strafeX_keyboardOnly"),
            new InputAction(A.AlternateFreeCam_strafeY_keyboardOnly, "AlternateFreeCam_strafeY_keyboardOnly"),
            new InputAction(A.AlternateFreeCam_next, "AlternateFreeCam_next"),
            new InputAction(A.AlternateFreeCam_previous, "AlternateFreeCam_previous"),
        };
    }
}
