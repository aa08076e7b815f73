using UnityEngine;

/// <summary>
/// One achievement as read from GD_Achievements: id, name, description, goal and icon. Whether it is
/// completed is kept in PlayerPrefs under its id, so it lasts between runs.
/// </summary>
public class Achievement
{
    private string id = string.Empty;
    private string name = string.Empty;
    private string description = string.Empty;
    private int goal;
    private string icon = string.Empty;

    public string GetId()
    {
        return id;
    }

    public void SetId(string value)
    {
        id = value;
    }

    public void SetName(string value)
    {
        name = value;
    }

    public string GetAchievementDescription()
    {
        return description;
    }

    public void SetAchievemtnDescription(string value)
    {
        description = value;
    }

    public int GetAchievementGoal()
    {
        return goal;
    }

    /// <summary>The goal comes from the XML as text; text that is not a whole number leaves it 0.</summary>
    public void SetAchievementGoal(string value)
    {
        int parsed;
        goal = int.TryParse(value.Trim(), out parsed) ? parsed : 0;
    }

    public string GetIcon()
    {
        return icon;
    }

    public void SetIcon(string value)
    {
        icon = value;
    }

    public bool IsCompleted()
    {
        return PlayerPrefs.GetInt("Achievement_" + id, 0) == 1;
    }

    public void SetCompleted(bool completed)
    {
        PlayerPrefs.SetInt("Achievement_" + id, completed ? 1 : 0);
    }
}
