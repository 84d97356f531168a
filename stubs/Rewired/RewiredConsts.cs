// Stand-in for the input set-up's generated constants: the id of each action the game reads. ReInput.mapping
// gives each id its name (InputAction.cs), so a lookup by name and one by id meet on the same action.
namespace RewiredConsts
{
    public static class Action
    {
        public const int HorizontalMovement = 0;
        public const int VerticalMovement = 1;
        public const int Sprint = 2;
        public const int NavigateHotbar = 3;
        public const int Context2 = 4;
        public const int Context3 = 5;
        public const int Grumboire = 6;
        public const int Percision = 7;
        public const int Decorate = 8;
        public const int OpenQuest = 9;
        public const int QuestToggle = 10;
        public const int Pause = 11;
        public const int UIHorizontal = 12;
        public const int UIVertical = 13;
        public const int MenuAction = 14;
        public const int SplitStack = 15;
        public const int NavigateTab = 16;
        public const int NavigateSubtab = 17;
        public const int Select = 18;
        public const int Cancel = 19;
        public const int EndTurn = 20;
        public const int FleeBattle = 21;
        public const int ArcadeButton1 = 22;
        public const int ArcadeButton2 = 23;
        public const int ArcadeButton3 = 24;
        public const int ArcadeButton4 = 25;
        public const int EditMode = 26;
        public const int DevTools = 27;
        public const int FreeCamPitch = 28;
        public const int FreeCamOrientation = 29;
        public const int FreecamPan = 30;
        public const int FreecamRoll = 31;
        public const int FreecamSpeed = 32;
        public const int FreecamZoom = 33;
        public const int FreecamFreeze = 34;
        public const int FreecamChangeMode = 35;
        public const int FreecamFollow = 36;
        public const int LaunchAlternateFreeCam = 37;
        public const int EndAlternateFreeCam = 38;
        public const int DigitalBackspace = 39;
        public const int DigitalSpace = 40;
        public const int DigitalShift = 41;
        public const int AlternateFreeCam_toggleUI = 42;
        public const int AlternateFreeCam_zoomAxis = 43;
        public const int AlternateFreeCam_strafeX = 44;
        public const int AlternateFreeCam_strafeY = 45;
        public const int AlternateFreeCam_zoomIn_keyboardOnly = 46;
        public const int AlternateFreeCam_strafeX_keyboardOnly = 47;
        public const int AlternateFreeCam_strafeY_keyboardOnly = 48;
        public const int AlternateFreeCam_next = 49;
        public const int AlternateFreeCam_previous = 50;
        // Ids that the game reads by number: 72 is the start press ("Press Context1 To Start"), 87 the
        // scroll wheel, 89 InputController's DebugSpeedActionId.
        public const int Context1 = 72;
        public const int Scroll = 87;
        public const int DebugSpeed = 89;
    }
}
