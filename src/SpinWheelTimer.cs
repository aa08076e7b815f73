/*
 * Tracks a 12-hour cooldown between free spins. SetSpinTime stores the current UnbiasedTime ticks
 * in PlayerPrefs. Reading RemainingTime compares the stored ticks with the current time and sets
 * bIsFreeSpinAvail as a side effect. Instance creates its own GameObject on first use.
 */
using System;
using UnityEngine;

public class SpinWheelTimer : MonoBehaviour
{
    private const string PREV_SPIN_TIME = "PREV_SPIN_TIME";
    public bool bIsFreeSpinAvail;
    private static SpinWheelTimer instance;

	/// <summary>
	/// Cooldown length in hours.
	/// </summary>
	private int FreeSpinDuration = 12;
	private string LastSpinTime;

    public static SpinWheelTimer Instance
    {
        get
        {
            if (instance == null)
            {
                var objSpinWheelTimer = new GameObject();
                objSpinWheelTimer.name = "SpinWheelTimer";
                instance = objSpinWheelTimer.AddComponent<SpinWheelTimer>();
            }

            return instance;
        }
    }

   private void Start()
    {
    }
    
	private void Update()
    {
    }
  
   
    private  void OnEnable()
    {
	   // Reads RemainingTime only to refresh bIsFreeSpinAvail.
	   var unUsedVar = RemainingTime;
    }
  
    public void SetSpinTime()
    {
	   bIsFreeSpinAvail = false;
       // Ticks are stored as a string because PlayerPrefs has no long type.
       LastSpinTime = UnbiasedTime.Instance.Now().Ticks.ToString();
       PlayerPrefs.SetString(PREV_SPIN_TIME, LastSpinTime);
    }
	
	private string GetLastSpinTime()
    {
	   if (LastSpinTime == null)
	   {
		 // A missing key gives "0". The elapsed time then equals the whole current tick count, far
		 // over 12 hours, so a free spin is shown as available.
		 LastSpinTime =  PlayerPrefs.GetString(PREV_SPIN_TIME, "0");
	   }
		return LastSpinTime;
    }
    
   
	public string  RemainingTime 
    {
	   get
	   {
		  TimeSpan lastSpin = new TimeSpan(long.Parse(GetLastSpinTime()));
          TimeSpan elapsed = new TimeSpan(UnbiasedTime.Instance.Now().Ticks - lastSpin.Ticks);

        if (elapsed.TotalHours < FreeSpinDuration)
		{
		   bIsFreeSpinAvail = false;
            TimeSpan cooldownLeft = new TimeSpan(FreeSpinDuration, 0, 0) - elapsed;
            // For example, 3h15m elapsed leaves 12h − 3h15m = 8h45m, formatted as "8:45:00".
            return (string.Format("{0:0}:{1:00}:{2:00}", cooldownLeft.Hours, cooldownLeft.Minutes, cooldownLeft.Seconds));

        }
        else
            {
		         bIsFreeSpinAvail = true;
                return "00:00:00";
            }

        }//Getter end
    }//Timer End 
}
