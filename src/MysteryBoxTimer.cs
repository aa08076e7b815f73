/*
 * Manages the cooldown on the free mystery box. The end time lives in
 * GameManager.GACHAUnbiasedTimerEndTimeStamp and is stored as a DateTime binary string under the
 * unbiasedTimerGacha key. Claiming the box sets the end time WaitingTime seconds ahead, sets
 * GameManager.GachaLock and schedules a local notification. Update counts down while the lock is
 * set and unlocks once the remaining time reaches zero. Pausing saves the end time, resuming
 * reloads it, and SpeedUpMysteryBox moves it earlier.
 */
using UnityEngine;
using System;
using RGPlugins;

public class MysteryBoxTimer : MonoBehaviour {
	
	public float Sec;
	public float Min;
	public float Hours;
	
	/// <summary>
	/// These are static, so every instance shares them. TotalTimeRemaining holds h:mm:ss text, and
	/// DifferenceInTime holds the seconds left, where zero or less means the box is available.
	/// </summary>
	public static string TotalTimeRemaining;
	public static float DifferenceInTime;
	
	public TweenScale box;
	public GameObject boxVFX;
	public GameObject safeBoxMesh;
    public UILabel _Timer;
    public UILabel _label;
    public UISprite _LockBG;
    private BoxCollider _Collider;
    /// <summary>
    /// Assigned in Awake, so it points to the most recently awakened instance.
    /// </summary>
    public static MysteryBoxTimer instance;
    public enum MysteryBoxSource
    {
        NONE = 0,
        DAILYTIMER = 1,
        DIWALIGIFT = 2
    }

    public bool IsFreeMysteryBoxAvailable;
    public static MysteryBoxSource m_mysteryboxSource;


    private float _scrollSpeed = 40f;

    void Awake()
    {
        instance = this;
    }
    void OnEnable()
    {
        if (boxVFX != null)
        {
            boxVFX.SetActive(false);
        }
    }

    void OnDisable()
    {
    }

    void Start () 
	{
        _Collider = GetComponent<BoxCollider>();
        IsFreeMysteryBoxAvailable = true;
        // The lock state is restored only when FirstTimeGacha is 1. Otherwise the box stays marked
        // available and GachaLock is left unchanged.
        if (PlayerPrefs.GetInt("FirstTimeGacha") == 1)
        {
            // When no timestamp is stored, the default is WaitingTime seconds from now. In that
            // case DifferenceInTime comes out positive and the box starts locked.
            GameManager.GACHAUnbiasedTimerEndTimeStamp = ReadTimestamp("unbiasedTimerGacha", UnbiasedTime.Instance.Now().AddSeconds(GameManager.WaitingTime));

            DifferenceInTime = (float)(GameManager.GACHAUnbiasedTimerEndTimeStamp - UnbiasedTime.Instance.Now()).TotalSeconds;

            if (DifferenceInTime > 0)
            {
                IsFreeMysteryBoxAvailable = false;
                GameManager.GachaLock = true;
                if (_label != null)
                    _label.enabled = true;
                if (_Timer != null)
                    _Timer.enabled = true;
                if (_LockBG != null)
                    _LockBG.enabled = true;
            }
            else
            {
                IsFreeMysteryBoxAvailable = true;
                if (_label != null)
                    _label.enabled = false;
                if (_Timer != null)
                    _Timer.enabled = false;
                if (_LockBG != null)
                    _LockBG.enabled = false;
                GameManager.GachaLock = false;
            }

        }
    }

    void Update()
    {
        if (GameManager.GachaLock)
        {
            if (safeBoxMesh != null)
                safeBoxMesh.SetActive(false);
            if (box != null)
                box.enabled = false;
            if (boxVFX != null)
            {
                boxVFX.SetActive(false);
            }
            
            // Hours holds only the hours component of the TimeSpan, from 0 to 23. Example: 2 h 5
            // min 9 s remaining formats as "2:05:09".
            TimeSpan differenceInTimeSpan = GameManager.GACHAUnbiasedTimerEndTimeStamp - UnbiasedTime.Instance.Now();
            DifferenceInTime = (float)differenceInTimeSpan.TotalSeconds;

            Hours = differenceInTimeSpan.Hours;
            Min = differenceInTimeSpan.Minutes;
            Sec = differenceInTimeSpan.Seconds;
            TotalTimeRemaining = string.Format("{0:0}:{1:00}:{2:00}", Hours, Min, Sec);
            if (_Timer != null)
                _Timer.enabled = true;
            if (_Timer != null)
                _Timer.text = TotalTimeRemaining;
        }
        else
        {
            TotalTimeRemaining = "0:00:00";
            if (box != null)
                box.enabled = true;
            if (boxVFX != null)
            {
                boxVFX.SetActive(true);
            }

            if(safeBoxMesh != null)
                safeBoxMesh.SetActive(true);
        }

        // This check runs whether or not the box is locked. DifferenceInTime changes only in Start
        // and while locked, so once it reaches zero this branch keeps the box unlocked and its
        // labels hidden every frame.
        if(DifferenceInTime <= 0 )
        {
            GameManager.GachaLock = false;
            IsFreeMysteryBoxAvailable = true;
            if (_label != null)
                _label.enabled = false;
            if (_Timer != null)
                _Timer.enabled = false;
            if (_LockBG != null)
                _LockBG.enabled = false;
        }
    }

    public DateTime ReadTimestamp(string key, DateTime defaultValue)
    {

        // A missing key reads as "0", which means nothing is stored. In that case it also sets
        // GameFirstStart and returns the default.
        long binary = Convert.ToInt64(PlayerPrefs.GetString(key, "0"));
        if (binary == 0)
        {
            PlayerPrefs.SetInt("GameFirstStart", 1);
            return defaultValue;
        }
        else
            return DateTime.FromBinary(binary);
    }

    public void WriteTimestamp(string key, DateTime time)
    {
        // ToBinary pairs with FromBinary in ReadTimestamp, so the stored string round-trips the
        // same DateTime.
        PlayerPrefs.SetString(key, time.ToBinary().ToString());
    }

    public void OnClickTimerMysteryBox()
    {
        IsFreeMysteryBoxAvailable = false;
        if (_label != null)
            _label.enabled = true;
        if (_Timer != null)
            _Timer.enabled = true;
        if (_LockBG != null)
            _LockBG.enabled = true;

        DateTime now = UnbiasedTime.Instance.Now();
        // The end time is now plus WaitingTime seconds. The notification below uses the same delay
        // multiplied by 1000.
        GameManager.GACHAUnbiasedTimerEndTimeStamp = now.AddSeconds(GameManager.WaitingTime);

        WriteTimestamp("unbiasedTimerGacha", GameManager.GACHAUnbiasedTimerEndTimeStamp);
        GameManager.GachaLock = true;

        // Cancels any pending notification with the same id before scheduling, so only one
        // reminder is queued.
        RGPlugins.PushNotification.RGPushNotification.CancelLocalNotification(1001);
        RGPlugins.PushNotificationData data = new PushNotificationData();
        data.message = "Coin Doublers, Speed Boosts and what not. Claim your Free Mystery Box NOW!";
        data.pushData = "Data For Developer Message";
        data.pnid = 1001;
        RGPlugins.PushNotification.RGPushNotification.ScheduleLocalNotification(data, GameManager.WaitingTime * 1000);

    }

    void onPushDataReceived_Reward(PushNotificationData data)
    {
        Debug.Log("Reward: " + data.DataForDeveloper);
    }

    void onPushDataReceived_Remote(PushNotificationData data)
    {
        Debug.Log("Remote data: " + data.DataForDeveloper);
    }

    void onPushDataReceived_Local(PushNotificationData data)
    {
        Debug.Log("Local data: " + data.DataForDeveloper);
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            // Saving on pause and reloading on resume keep the stored end time and the in-memory
            // end time in step across a suspension.
            WriteTimestamp("unbiasedTimerGacha", GameManager.GACHAUnbiasedTimerEndTimeStamp);
        }
        else
        {
            GameManager.GACHAUnbiasedTimerEndTimeStamp = ReadTimestamp("unbiasedTimerGacha", UnbiasedTime.Instance.Now().AddSeconds(GameManager.WaitingTime));
        }
    }

    /// <summary>
    /// Subtracts the seconds from the end time and stores it in the same binary format that
    /// WriteTimestamp uses. Update clears the lock once the time left reaches zero. Example: 600 s
    /// left and a 300 s speed-up leaves 300 s.
    /// </summary>
    public void SpeedUpMysteryBox(int seconds)
    {
        GameManager.GACHAUnbiasedTimerEndTimeStamp = GameManager.GACHAUnbiasedTimerEndTimeStamp.AddSeconds(-seconds);
        PlayerPrefs.SetString("unbiasedTimerGacha", GameManager.GACHAUnbiasedTimerEndTimeStamp.ToBinary().ToString());
    }
}
