/*
 * Keeps a fixed table of achievements loaded from XML, checks stored progress against their goals,
 * and marks each one complete with an on-screen notice. Awake sets the static instance before
 * calling the reader, because the reader writes into the array through that instance. OnEnable
 * re-checks progress each time the component is enabled. It reads DataManager.instance directly,
 * since the cached dataManager field is set only later, in Start. The UI coroutine copies icons
 * and tick states into the grid.
 */
using System.Collections;
using UnityEngine;

public class AchievementManager : MonoBehaviour
{
	public static AchievementManager instance;

	public Achievement[] achievements;
	/// <summary>
	/// The reader fills slots in document order, so a file with more than 19 Achievement elements
	/// throws at index 19.
	/// </summary>
	private const int TOTAL_ACHIEVEMENTS = 19;

	private DataManager dataManager;

	private AciveAchievementsDetails[] activeAchievementsUI;

	public GameObject achievementsGrid;

	public void Awake()
	{
		instance = this;
		achievements = new Achievement[TOTAL_ACHIEVEMENTS];
		AchievementXMLReader.ReadXML();
	}

	public void Start()
	{
		dataManager = DataManager.instance;

		activeAchievementsUI = new AciveAchievementsDetails[TOTAL_ACHIEVEMENTS];
	}

	private void OnEnable()
	{
		CheckAchievementsComplete();
	}

	public IEnumerator FillAchievementUIDetails()
	{
		// Must be started with StartCoroutine; the two yields postpone the grid update by two
		// frames.
		yield return null;
		yield return null;
		if (achievementsGrid == null)
		{
		}

		for (int i = 0; i < TOTAL_ACHIEVEMENTS; i++)
		{
			// Child i of the grid is paired with achievements[i], so the grid needs at least 19
			// children in the same order.
			Transform entry = achievementsGrid.transform.GetChild(i);
			entry.Find("ICON").gameObject.GetComponent<UISprite>().spriteName = achievements[i].GetIcon();

			InfiniteRunnerStarterPackUtility.ActiveRecursively(entry.Find("Tick").gameObject.transform, achievements[i].IsCompleted());
		}
	}

	private Achievement GetAchievement(string id)
	{
		for (int i = 0; i < achievements.Length; i++)
		{
			if (id == achievements[i].GetId())
			{
				return achievements[i];
			}
		}

		return null;
	}

	public void AchievementComplete(string achId)
	{
		Achievement ach = GetAchievement(achId);
		// An unknown id or an already completed entry does nothing, so each achievement's
		// notification shows at most once.
		if (ach != null && !ach.IsCompleted())
		{
			ach.SetCompleted(true);
			ShowNotification(ach);
		}
	}

	private void ShowNotification(Achievement ach)
	{
		if (GUIManager.instance.missionNotificationText != null)
		{
			string desc = Fix3dTextCS.hindiglyphchange(ach.GetAchievementDescription());

			if (DataManager.instance.getLanguage() == LanguageSelectionType.Arabic)
			{
				// Only the separator differs from the branch below: a description D gives "D% "
				// here and "D: " there, each followed by the completed text and "!".
				GUIManager.instance.missionNotificationText.text = desc + "% " + PopupTexts.instance.MissionCompleted() + "!";
			}
			else
			{
				GUIManager.instance.missionNotificationText.text = desc + ": " + PopupTexts.instance.MissionCompleted() + "!";
			}
		}

		GUIManager.instance.ShowMissionNotification();
	}

	private void Update()
	{
	}

	internal void CheckAchievementsComplete()
	{
		for (int i = 0; i < achievements.Length; i++)
		{
			string id = (achievements[i].GetId());

			switch (id)
			{
				case "Run_10000":
					if (DataManager.instance.GetTotalDistanceCovered() >= achievements[i].GetAchievementGoal())
					{
						AchievementComplete(id);

						// This unlock call runs on every check while the total meets the goal,
						// because it does not depend on the completed flag.
						MBSingleton<GPGSManager>.Instance.UnlockAchievement("ACHIEVEMENT_ID_RUN_10000");
					}

					break;

				case "Collect_Coins_10000":
					if (DataManager.instance.GetTotalCoins() >= achievements[i].GetAchievementGoal())
					{
						AchievementComplete(id);

						MBSingleton<GPGSManager>.Instance.UnlockAchievement("ACHIEVEMENT_ID_COLLECT_COINS_10000");
					}

					break;

				case "Collect_Coins_50000":
					if (DataManager.instance.GetTotalCoins() >= achievements[i].GetAchievementGoal())
					{
						AchievementComplete(id);

						MBSingleton<GPGSManager>.Instance.UnlockAchievement("ACHIEVEMENT_ID_COLLECT_COINS_50000");
					}

					break;

				case "Run_100000":
					if (DataManager.instance.GetTotalDistanceCovered() >= achievements[i].GetAchievementGoal())
					{
						AchievementComplete(id);

						MBSingleton<GPGSManager>.Instance.UnlockAchievement("ACHIEVEMENT_ID_RUN_100000");
					}

					break;
			}
		}
	}

	[System.Serializable]
	public class AciveAchievementsDetails
	{
		public UILabel title;
		public UILabel description;

		public UISprite icon;
		public UISprite tick;

		public bool IsCompleted;
	}
}
