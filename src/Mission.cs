/*
 * Builds one mission's state from PlayerPrefs keyed by its id, then measures progress on demand by
 * reading the live counter its type selects and comparing it with goal. The constructor must run
 * while DataManager.instance exists, because for the types that add up across runs resetBaseline
 * reads its counters. countsPowerUp and countsAnyPowerUp let callers ask which power-up pickups
 * matter to this mission without checking its type themselves.
 */
using System;
using UnityEngine;

/// <summary>
/// One mission of a level: what it counts, the goal, and whether it is done. Progress is the
/// counter's value less its value when counting began (the start of the level's missions, or of
/// the run for one-run missions). Completion and the starting value are kept in PlayerPrefs.
/// </summary>
[Serializable]
public class Mission
{
	public string id;
	public string description;
	public MissionType missionType;
	public float goal;
	public bool inOneRun;
	public bool isCompleted;
	public float baseline;

	public Mission(string id, MissionType missionType, float goal, bool inOneRun)
	{
		this.id = id;
		this.missionType = missionType;
		this.goal = goal;
		this.inOneRun = inOneRun;
		description = describe();
		// A mission built again with the same id resumes its saved completion and baseline, so
		// progress carries over restarts.
		isCompleted = PlayerPrefs.GetInt(id + "_done", 0) == 1;
		if (PlayerPrefs.HasKey(id + "_base"))
		{
			baseline = PlayerPrefs.GetFloat(id + "_base");
		}
		else
		{
			// Only on a first build with this id: counting starts from the counter's present
			// value.
			resetBaseline();
		}
	}

	public void MarkCompleteStatus(bool completed)
	{
		isCompleted = completed;
		PlayerPrefs.SetInt(id + "_done", completed ? 1 : 0);
	}

	/// <summary>
	/// Counting starts again from the counter's present value.
	/// </summary>
	public void resetBaseline()
	{
		// The run's own counters start at zero with every run.
		bool runCounter = missionType == MissionType.DistanceInRun || missionType == MissionType.CoinsInRun || missionType == MissionType.ScoreInRun;
		// Example: with 12 magnets already collected, the baseline is 12; after 3 more,
		// getProgress returns 15 - 12 = 3.
		baseline = runCounter ? 0f : counterValue();
		PlayerPrefs.SetFloat(id + "_base", baseline);
	}

	public float getProgress()
	{
		// Clamped so that a counter below the baseline gives 0, never a negative progress.
		return Mathf.Max(0f, counterValue() - baseline);
	}

	public bool isGoalReached()
	{
		// Reached on equality too: goal 3 with progress 3 counts as done.
		return getProgress() >= goal;
	}

	/// <summary>
	/// Whether this mission counts pickups of that power-up.
	/// </summary>
	public bool countsPowerUp(PowerUpTypes powerUpType)
	{
		// Only the six collect types map to a power-up; every other type returns false.
		switch (missionType)
		{
			case MissionType.CollectMagnets: return powerUpType == PowerUpTypes.CoinMagnet;
			case MissionType.CollectShields: return powerUpType == PowerUpTypes.Invincibility;
			case MissionType.CollectSpeedBoosts: return powerUpType == PowerUpTypes.SpeedIncrease;
			case MissionType.CollectJetpacks: return powerUpType == PowerUpTypes.JetPack;
			case MissionType.CollectCoinDoublers: return powerUpType == PowerUpTypes.CoinDoubler;
			case MissionType.CollectMysteryBoxes: return powerUpType == PowerUpTypes.MysteryBox;
		}
		return false;
	}

	public bool countsAnyPowerUp()
	{
		switch (missionType)
		{
			case MissionType.CollectMagnets:
			case MissionType.CollectShields:
			case MissionType.CollectSpeedBoosts:
			case MissionType.CollectJetpacks:
			case MissionType.CollectCoinDoublers:
			case MissionType.CollectMysteryBoxes:
				return true;
		}
		return false;
	}

	private float counterValue()
	{
		DataManager data = DataManager.instance;
		GameManager gm = GameManager.instance;
		switch (missionType)
		{
			// Without a GameManager the run counters read 0, so these missions cannot progress.
			case MissionType.DistanceInRun: return gm != null ? gm.distance : 0f;
			case MissionType.CoinsInRun: return gm != null ? gm.coins : 0f;
			case MissionType.ScoreInRun: return gm != null ? gm.score : 0f;
			// The present run's distance is added only while gameActive, so progress rises during
			// a run.
			case MissionType.TotalDistance: return data.GetTotalDistanceCovered() + (gm != null && gm.gameActive ? gm.distance : 0f);
			case MissionType.CollectMagnets: return data.GetNumOfMagnetPowerUpsCollected();
			case MissionType.CollectShields: return data.GetNumOfShieldPowerUpsCollected();
			case MissionType.CollectSpeedBoosts: return data.GetNumOfSpeedPowerUpsCollected();
			case MissionType.CollectJetpacks: return data.GetTotalJetpackCollectedForMission();
			case MissionType.CollectCoinDoublers: return data.GetNumOfDoubleCoinPowerUpsCollectedForMission();
			case MissionType.CollectMysteryBoxes: return data.GetNumOfMysteryBoxCollected();
			case MissionType.UseHeadStarts: return data.GetUsedHeadStartCount();
			case MissionType.UseMegaHeadStarts: return data.GetUsedMegaHeadStartCount();
		}
		// A type missing from this switch counts 0 and so never reaches a positive goal.
		return 0f;
	}

	private string describe()
	{
		string run = inOneRun ? " in one run" : "";
		// The goal is cut to a whole number for the text: 2.7 shows as 2.
		int target = (int)goal;
		switch (missionType)
		{
			// The distance, coin and score wordings are fixed and never use inOneRun.
			case MissionType.DistanceInRun: return "Run " + target + "m in one run";
			case MissionType.CoinsInRun: return "Collect " + target + " coins in one run";
			case MissionType.ScoreInRun: return "Score " + target + " points in one run";
			case MissionType.TotalDistance: return "Run " + target + "m in total";
			case MissionType.CollectMagnets: return "Collect " + target + " magnets" + run;
			case MissionType.CollectShields: return "Collect " + target + " shields" + run;
			case MissionType.CollectSpeedBoosts: return "Collect " + target + " speed boosts" + run;
			case MissionType.CollectJetpacks: return "Collect " + target + " jetpacks" + run;
			case MissionType.CollectCoinDoublers: return "Collect " + target + " coin doublers" + run;
			case MissionType.CollectMysteryBoxes: return "Collect " + target + " mystery boxes" + run;
			case MissionType.UseHeadStarts: return "Use " + target + " head starts";
			case MissionType.UseMegaHeadStarts: return "Use " + target + " mega head starts";
		}
		// A type with no wording falls back to its enum name.
		return missionType.ToString();
	}
}
