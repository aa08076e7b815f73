using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The three missions of the player's level. Their progress is read from the run and from
/// DataManager's counters; when one reaches its goal it is completed (a star, the notification,
/// and the results show the mission panel). With all three done the level can be raised
/// (IsLevelUp); the next level brings three new, harder missions.
/// </summary>
public class MissionManager : MonoBehaviour
{
	public static MissionManager instance;

	public int maxLevel = 100;
	public int missionsPerLevel = 3;
	public float checkInterval = 0.5f;

	[HideInInspector]
	public List<Mission> activeMissions = new List<Mission>();

	/// <summary>
	/// The mission sets queued, the current level's first (for the progression analytics).
	/// </summary>
	[HideInInspector]
	public List<string> MissionProgressionList = new List<string>();

	/// <summary>
	/// Set when a mission is completed during a run; the results then show the mission panel.
	/// </summary>
	[HideInInspector]
	public bool IsMissionCompleted;

	private int missionsLevel = -1;
	private float checkTimer;

	private static readonly MissionType[] missionCycle =
	{
		MissionType.DistanceInRun, MissionType.CoinsInRun, MissionType.CollectMagnets,
		MissionType.ScoreInRun, MissionType.CollectShields, MissionType.TotalDistance,
		MissionType.CollectSpeedBoosts, MissionType.CoinsInRun, MissionType.CollectMysteryBoxes,
		MissionType.DistanceInRun, MissionType.CollectCoinDoublers, MissionType.UseHeadStarts,
		MissionType.ScoreInRun, MissionType.CollectJetpacks, MissionType.UseMegaHeadStarts
	};

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		ensureMissionsForLevel();
		UpdateMissionProgressionList();
	}

	void Update()
	{
		GameManager gm = GameManager.instance;
		if (gm == null || !gm.gameActive || gm._gamePaused)
		{
			return;
		}
		checkTimer -= Time.deltaTime;
		if (checkTimer <= 0f)
		{
			checkTimer = checkInterval;
			checkMissions();
		}
	}

	/// <summary>
	/// Loads the missions of the player's present level if those held are another level's.
	/// </summary>
	public void ensureMissionsForLevel()
	{
		int level = DataManager.instance.GetProgressionLevel();
		if (level == missionsLevel && activeMissions.Count == missionsPerLevel)
		{
			return;
		}
		missionsLevel = level;
		activeMissions.Clear();
		for (int i = 0; i < missionsPerLevel; i++)
		{
			activeMissions.Add(makeMission(level, i));
		}
	}

	private Mission makeMission(int level, int slot)
	{
		MissionType type = missionCycle[(level * missionsPerLevel + slot) % missionCycle.Length];
		float step = 1f + level * 0.5f;
		float goal;
		bool inOneRun = false;
		switch (type)
		{
			case MissionType.DistanceInRun: goal = Mathf.Round(300f * step / 50f) * 50f; break;
			case MissionType.CoinsInRun: goal = Mathf.Round(50f * step / 10f) * 10f; break;
			case MissionType.ScoreInRun: goal = Mathf.Round(1000f * step / 100f) * 100f; break;
			case MissionType.TotalDistance: goal = Mathf.Round(2000f * step / 100f) * 100f; break;
			case MissionType.UseHeadStarts:
			case MissionType.UseMegaHeadStarts: goal = 1 + level / 10; break;
			default:
				goal = 1 + level / 4;
				inOneRun = level >= 8;
				break;
		}
		return new Mission("Mission_L" + level + "_" + slot, type, goal, inOneRun);
	}

	/// <summary>
	/// Completes each mission whose goal is reached.
	/// </summary>
	public void checkMissions()
	{
		ensureMissionsForLevel();
		for (int i = 0; i < activeMissions.Count; i++)
		{
			if (!activeMissions[i].isCompleted && activeMissions[i].isGoalReached())
			{
				activeMissions[i].MarkCompleteStatus(true);
				MissionComplete(activeMissions[i]);
			}
		}
	}

	/// <summary>
	/// A mission is done (reached or skipped): a star for the level, the count of missions done,
	/// and the notification.
	/// </summary>
	public void MissionComplete(Mission mission)
	{
		if (!mission.isCompleted)
		{
			mission.MarkCompleteStatus(true);
		}
		IsMissionCompleted = true;
		DataManager.instance.IncrementCurrentMissionsCompleted(1);
		DataManager.instance.UpdateStarCount(1);
		if (GUIManager.instance != null)
		{
			if (GUIManager.instance.missionNotificationText != null)
			{
				GUIManager.instance.missionNotificationText.text = mission.description;
			}
			GUIManager.instance.ShowMissionNotification();
		}
	}

	/// <summary>
	/// All of the level's missions done: the level can go up.
	/// </summary>
	public bool IsLevelUp()
	{
		ensureMissionsForLevel();
		if (DataManager.instance.GetProgressionLevel() + 1 >= maxLevel)
		{
			return false;
		}
		for (int i = 0; i < activeMissions.Count; i++)
		{
			if (!activeMissions[i].isCompleted)
			{
				return false;
			}
		}
		return activeMissions.Count > 0;
	}

	/// <summary>
	/// The missions of the (new) level.
	/// </summary>
	public void GetNextMissions()
	{
		ensureMissionsForLevel();
		UpdateMissionProgressionList();
	}

	/// <summary>
	/// One-run missions count from the start of each run.
	/// </summary>
	public void ResetExactlyGoals()
	{
		ensureMissionsForLevel();
		IsMissionCompleted = false;
		for (int i = 0; i < activeMissions.Count; i++)
		{
			if (activeMissions[i].inOneRun && !activeMissions[i].isCompleted)
			{
				activeMissions[i].resetBaseline();
			}
		}
	}

	/// <summary>
	/// Keeps the queue at the present level's set and the next one.
	/// </summary>
	public void UpdateMissionProgressionList()
	{
		int level = DataManager.instance.GetProgressionLevel();
		string current = "L" + level;
		while (MissionProgressionList.Count > 0 && MissionProgressionList[0] != current && int.Parse(MissionProgressionList[0].Substring(1)) < level)
		{
			MissionProgressionList.RemoveAt(0);
		}
		if (MissionProgressionList.Count == 0)
		{
			MissionProgressionList.Add(current);
		}
		string next = "L" + (level + 1);
		if (!MissionProgressionList.Contains(next) && level + 1 < maxLevel)
		{
			MissionProgressionList.Add(next);
		}
	}

	public bool DoesActiveMissionContainPowerUp(PowerUpTypes powerUpType)
	{
		ensureMissionsForLevel();
		for (int i = 0; i < activeMissions.Count; i++)
		{
			if (!activeMissions[i].isCompleted && activeMissions[i].countsPowerUp(powerUpType))
			{
				return true;
			}
		}
		return false;
	}

	public bool DoesActiveMissionsContainAnyPowerUp()
	{
		ensureMissionsForLevel();
		for (int i = 0; i < activeMissions.Count; i++)
		{
			if (!activeMissions[i].isCompleted && activeMissions[i].countsAnyPowerUp())
			{
				return true;
			}
		}
		return false;
	}
}
