using TMPro;

/// <summary>
/// The reconstitooter's panel: Mystery Cans go into its queue, each turns into slurry as it is processed.
/// Also the rules the machine's direct deposit uses.
/// </summary>
public class UI_NewReconstitooter : UI_Panel, IRecordInstance
{
	public static UI_NewReconstitooter instance;

	/// <summary>
	/// Cans the machine holds at most, waiting or in process.
	/// </summary>
	public const int maxQueue = 10;
	/// <summary>
	/// Slurry one can turns into.
	/// </summary>
	public const int slurryPerCan = 5;

	public TMP_Text queueText;
	public TMP_Text slurryText;

	public NewReconstitooter machine;
	public RegionData.ReconstitooterData recon;

	static TextObject fullError, cantError;

	static void LocalizeStrings()
	{
		fullError = TextObject.Create("UI_Reconstitooter/full", "The reconstitooter is full!");
		cantError = TextObject.Create("UI_Reconstitooter/cant", "That can't be reconstitooted!");
	}

	public void RecordInstance()
	{
		instance = this;
	}

	public static void CloseIfInstanced()
	{
		if (instance != null && !instance.closing)
			instance.BeginClose();
	}

	public void Init(NewReconstitooter m)
	{
		machine = m;
		recon = RegionData.ReconstitooterData.Get(m.identifier);
		Refresh();
	}

	void Refresh()
	{
		if (recon == null)
			return;
		if (queueText != null)
			queueText.text = recon.processingItems.Count + "/" + maxQueue;
		if (slurryText != null)
			slurryText.text = recon.slurry.ToString();
	}

	void Update()
	{
		if (closing || opening)
			return;
		Refresh();
	}

	/// <summary>
	/// Only Mystery Cans can be reconstitooted.
	/// </summary>
	public static bool CanReconstitoot(InventoryCell cell)
	{
		return cell != null && !cell.IsEmpty() && cell.template == FullItemLibrary.Get().GetItem("TrashItem");
	}

	public static bool ReconstitooterIsFull(RegionData.ReconstitooterData r)
	{
		return r != null && r.processingItems != null && r.processingItems.Count >= maxQueue;
	}

	public static void ItsFullError()
	{
		if (fullError == null)
			LocalizeStrings();
		ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(fullError.ToString());
	}

	public static void CantReconstitootError()
	{
		if (cantError == null)
			LocalizeStrings();
		ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(cantError.ToString());
	}

	/// <summary>
	/// One can from the cell goes into the queue; nothing happens when the machine is full or the item can't
	/// be reconstitooted.
	/// </summary>
	public static void AddToReconstitooter_S(RegionData.ReconstitooterData r, InventoryCell cell)
	{
		if (r == null || ReconstitooterIsFull(r) || !CanReconstitoot(cell))
			return;
		r.AddItem(cell.template, slurryPerCan);
		cell.ConsumeOne();
	}
}
