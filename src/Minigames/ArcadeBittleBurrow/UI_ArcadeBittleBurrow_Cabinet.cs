/*
 * Asks the manager to show the start screen as soon as this cabinet panel wakes.
 */
namespace Minigames.ArcadeBittleBurrow
{
    public class UI_ArcadeBittleBurrow_Cabinet : UI_Panel, IRecordInstance
    {
        public static UI_ArcadeBittleBurrow_Cabinet instance;

        public void RecordInstance()
        {
            instance = this;
        }

        private void Awake()
        {
            ArcadeBittleBurrowManager.instance.ShowStartScreen();
        }
    }
}
