/// <summary>
/// Texts of the notification and error popups, in the stored language (from Globals' table).
/// </summary>
public class PopupTexts
{
	public static readonly PopupTexts instance = new PopupTexts();

	/// <summary>"Mission completed", shown after a mission's description.</summary>
	public string MissionCompleted()
	{
		return Globals.GetText("Mission_Completed", true);
	}

	/// <summary>The store can't be reached without a connection.</summary>
	public string Store_Offline()
	{
		return Globals.GetText("Store_Offline", true);
	}
}
