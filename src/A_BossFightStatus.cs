/// <summary>
/// How a boss fight ended, as reported to analytics.
/// </summary>
public enum A_BossFightStatus
{
	Success
}
