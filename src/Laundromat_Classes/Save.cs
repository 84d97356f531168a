// Named only by `using` lines (UI_QuestHUD, UI_QuestBoardQuests, UI_Purchase_New2); nothing of it is used.
namespace Laundromat_Classes.Save { }
