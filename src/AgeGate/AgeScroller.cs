/*
 * Drives a wheel-style year picker built from a ring of text cells and records the chosen age.
 * Initialize places the cells on waypoints; each press, and each timed repeat while held, calls
 * Scroll, which shifts every cell's target slot and recycles the cell leaving one end to the other
 * with a new year, while Update eases cells toward their slots. One internal year value is shown
 * as dashes and cannot be selected. SelectAge turns the center cell's year into an age, stores it,
 * starts ad mediation and hides the picker.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using AgeGate;
using RGPlugins;
using GoogleMobileAds.Api;
using RGPlugins.AdMediation;
using RGPlugins.Utilities;

namespace AgeGate
{
    [System.Serializable]
    public class SerializableEvent : UnityEngine.Events.UnityEvent
    {
        public string name;
    }

    public class AgeScroller : MonoBehaviour
    {
        // The minimum age you can pick for the user.
        public int minAge = 1;

        // The year which will be the minimum selectable option.
        public int minYear = 1900;

        // The year which will be the maximum selectable option. (Dont modify value. Set to -1 by default)
        [HideInInspector]
        public int maxYear = -1;

        // The point where two dashes will appear to hide the leap year being added.
        public int dashAfterAge = 13;

        public Color activeColor;
        public Color inActiveColor;
        public Vector3 inActiveScale = Vector3.one;

        // Text cells that will display the years.
        public List<Text> cellTexts = new List<Text>();

        // The target locations for each cell.
        public List<Transform> wayPoints = new List<Transform>();

        /// <summary>
        /// Starting waypoint for each cell, indexed like cellTexts.
        /// </summary>
        public List<int> targets = new List<int>() { 0, 1, 2, 3, 4 };
        /// <summary>
        /// Runtime state for each cell text, rebuilt by Initialize.
        /// </summary>
        List<AgeCell> cells = new List<AgeCell>();

        // The age buttons.
        public GameObject activeButton;
        public GameObject disabledButton;

        // The sound effect played on a button tap;
        public AudioSource tapSfx;

        // Should the age gate grab its minimum age from web sync?
        public bool webSync;

        // Event called when the user has selected an in applicable age.
        public SerializableEvent OnMinorAgeSelection;

        //Generic string for when there should be two dashes in the selector.
        private const string DASH_STRING = "----";
        /// <summary>
        /// Sets both the easing rate and the hold repeat rate.
        /// </summary>
        private float scrollSpeed = 10f;
        private int startIndex;
        private int endIndex;
        private int scroller;
        private int totalSize = -1;
        /// <summary>
        /// List index of the cell now in the center slot; SelectAge reads its year.
        /// </summary>
        private int centerCellIndex = 2;
        // The center index of the cells which determines the selected age when pressing the select button.
        const int center = 2;

        /// <summary>
        /// Internal year value that is displayed as dashes.
        /// </summary>
        int dashValue;
        float buttonTimer;
        /// <summary>
        /// Scroll direction while a button is held, 0 when none is.
        /// </summary>
        int buttonDown;
        private const string LEGAL_AGE_KEY = "Legal_Age";

        /// <summary>
        /// With webSync and a network connection, the remote Legal_Age variable sets where the dash
        /// falls and is also stored as the legal age before the cells are built; offline, the
        /// inspector value is used.
        /// </summary>
        void Awake()
        {
            if (!webSync)
            {
                Initialize();
            }
            else
            {
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    dashAfterAge = int.Parse(PluginsManager.GetVariableValue(LEGAL_AGE_KEY));
                    AgeGateManager.LegalAge = dashAfterAge;
                }
                Initialize();
            }
        }

        void Update()
        {
            CheckInput();
            UpdateElements();
        }

        /// <summary>
        /// Pauses the tap sound while the app is suspended and resumes it on return.
        /// </summary>
        public void OnApplicationPause(bool pause)
        {
            if (pause)
            {
                if (tapSfx.isPlaying)
                {
                    tapSfx.Pause();
                }
            }
            else
            {
                tapSfx.UnPause();
            }
        }

        public void Initialize()
        {
            // Disable sample buttons
            activeButton.SetActive(false);
            disabledButton.SetActive(true);

            // Keeps at least one selectable age below the dash point.
            if (minAge >= dashAfterAge)
            {
                minAge = dashAfterAge - 1;
            }
            // The top age which is based on the current system date.
            maxYear = System.DateTime.Now.Year;
            // Example with minAge 1, dashAfterAge 13 and current year Y: dashValue is Y-12 and
            // startIndex Y-10, so cells 0 to 4 get Y-10 down to Y-14 and the center cell starts on
            // the dash, matching the disabled button above.
            dashValue = maxYear + minAge - dashAfterAge;
            startIndex = (dashValue) + center;
            cells = new List<AgeCell>();

            for (int i = 0; i < cellTexts.Count; i++)
            {
                cells.Add(new AgeCell());
                cells[i].cell = cellTexts[i];
                cells[i].YearValue = startIndex - i;
                cells[i].cell.text = GetCellCaption(cells[i].YearValue);
                cells[i].TargetIndex = i;
                cells[i].CurrentIndex = i;
                // Cells are placed at once so the first frames do not ease in from their scene
                // positions.
                cells[i].cell.transform.position = wayPoints[targets[i]].transform.position;

                if (i == center)
                {
                    cells[i].cell.color = activeColor;
                    cells[i].cell.transform.localScale = Vector3.one;
                }
                else
                {
                    cells[i].cell.color = inActiveColor;
                    cells[i].cell.transform.localScale = inActiveScale;
                }
            }
        }

        /// <summary>
        /// Values above dashValue are shown one lower so the dash takes a slot without skipping a
        /// year: with dashValue Y-12, values Y-11, Y-12 and Y-13 read Y-12, dashes, Y-13.
        /// </summary>
        string GetCellCaption(int value)
        {
            if (value == dashValue)
            {
                return DASH_STRING;
            }
            else if (value < dashValue)
            {
                return value.ToString();
            }
            else
            {
                return (value - 1).ToString();
            }
        }

        void CheckInput()
        {
            if (buttonDown != 0)
            {
                // With scrollSpeed 10 the timer grows by 5 per second, so a held button repeats a
                // step about every 0.2 s after the immediate step from ButtonDown.
                buttonTimer += Time.deltaTime*scrollSpeed*0.5f;
                
                if (buttonTimer >= 1)
                {
                    buttonTimer = 0;
                    if (GetSFXState())
                    {
                        tapSfx.Play();
                    }
                    Scroll(buttonDown);
                }
            }
        }

        void UpdateElements()
        {
            for (int i = 0; i < cells.Count; i++)
            {
                // A gap of Count-1 means the cell just wrapped from one end to the other, so it
                // snaps into place instead of sliding across the whole column.
                if (Mathf.Abs(cells[i].TargetIndex - cells[i].CurrentIndex) != cells.Count - 1)
                {
                    cells[i].cell.transform.position = Vector3.Lerp(cells[i].cell.transform.position, wayPoints[cells[i].TargetIndex].transform.position, scrollSpeed * Time.deltaTime);

                    // Target and current differ until the next Scroll, so each frame eases the
                    // cell entering the center toward active colour and full scale and the one
                    // leaving toward inactive; at 60 fps each frame covers about a sixth of the
                    // remaining gap.
                    if (cells[i].TargetIndex == center && cells[i].TargetIndex != cells[i].CurrentIndex)
                    {
                        cells[i].cell.color = Color.Lerp(cells[i].cell.color, activeColor, scrollSpeed * Time.deltaTime);
                        cells[i].cell.transform.localScale = Vector3.Lerp(cells[i].cell.transform.localScale, Vector3.one, scrollSpeed * Time.deltaTime);
                    }

                    if (cells[i].CurrentIndex == center && cells[i].TargetIndex != cells[i].CurrentIndex)
                    {
                        cells[i].cell.color = Color.Lerp(cells[i].cell.color, inActiveColor, scrollSpeed * Time.deltaTime);
                        cells[i].cell.transform.localScale = Vector3.Lerp(cells[i].cell.transform.localScale, inActiveScale, scrollSpeed * Time.deltaTime);
                    }
                }
                else
                {
                    cells[i].cell.transform.position = wayPoints[cells[i].TargetIndex].transform.position;
                }
            }
        }

        /// <summary>
        /// Internal values run from minYear to maxYear+1, one extra for the dash, and wrap:
        /// maxYear+2 becomes minYear and minYear-1 becomes maxYear+1.
        /// </summary>
        int GetNextYearValue(int dir, int index)
        {
            int value = dir + cells[index].YearValue;
            if (value > maxYear + 1)
            {
                value = minYear + value - maxYear - 2;
            }

            if (value < minYear)
            {
                value = maxYear + 1 - minYear + value + 1;
            }

            return value;
        }

        /// <summary>
        /// Positive dir moves every cell one slot toward the last waypoint; the cell pushed past
        /// the end jumps to slot 0 with its year raised by 5, and negative dir mirrors this, which
        /// keeps years consecutive with five cells.
        /// </summary>
        void Scroll(int dir = 1)
        {
            scroller += dir;

            // Selection is turned back on at every step and off again below only if the dash
            // reaches the center.
            activeButton.SetActive(true);
            disabledButton.SetActive(false);
            for (int i = 0; i < cells.Count; i++)
            {
                int nextIndex = cells[i].TargetIndex + dir;
                if (nextIndex < 0)
                {
                    cells[i].TargetIndex = cells.Count - 1;
                    cells[i].YearValue = GetNextYearValue(-1 * 5, i);
                    cells[i].cell.text = GetCellCaption(cells[i].YearValue);
                }
                else if (nextIndex > cells.Count - 1)
                {
                    cells[i].TargetIndex = 0;
                    cells[i].YearValue = GetNextYearValue(1 * 5, i);
                    cells[i].cell.text = GetCellCaption(cells[i].YearValue);
                }
                else
                {
                    centerCellIndex = (nextIndex == center ? i : centerCellIndex);
                    cells[i].TargetIndex = nextIndex;
                    if (cells[i].YearValue == dashValue && nextIndex == center)
                    {
                        activeButton.SetActive(false);
                        disabledButton.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// down is the scroll direction and doubles as the held flag; one step happens at once and
        /// later ones come from CheckInput.
        /// </summary>
        public void ButtonDown(int down)
        {
            buttonDown = down;

            if (GetSFXState())
            {
                tapSfx.Play();
            }

            Scroll(down);
        }

        public void ButtonReleased()
        {
            buttonDown = 0;
            buttonTimer = 0;
        }

        /// <summary>
        /// Plays the tap, stores the center cell's age through the handler below, then hides the
        /// picker.
        /// </summary>
        public void SelectAge()
        {
            if (GetSFXState())
            {
                tapSfx.Play();
            }

            OnSelectAgeAndroidPermission();
            gameObject.SetActive(false);
        }

        public void OnHyperlinBtnClick(string link)
        {
            if (GetSFXState())
            {
                tapSfx.Play();
            }

            Application.OpenURL(link);
        }
        private static System.Action<bool> permissionResultCallback;
        public void OnSelectAgeAndroidPermission()
        {
            // Undoes the caption shift: with dashValue Y-12, a center value of Y-11 (shown as
            // Y-12) gives age 12 and Y-13 gives age 13.
            AgeGateManager.Age = System.DateTime.Now.Year - (cells[centerCellIndex].YearValue >= dashValue ? cells[centerCellIndex].YearValue - 1 : cells[centerCellIndex].YearValue);
            // Ad mediation is started with the age on every selection, before the minor check.
            RGAdMediationManager.Initialize(AgeGateManager.Age);
            Debug.LogError("Permission _age" + AgeGateManager.Age);
            Debug.LogError("Permission zaper isenabled " + AdMediationManager.IsSDkEnabled(AdSdk.ZAPR, AgeGateManager.Age));
            // A minor only fires the event; other ages reach the permission request only when the
            // ad SDK checked above is enabled for that age.
            if (AgeGateManager.Age < AgeGateManager.LegalAge && OnMinorAgeSelection != null)
            {
                OnMinorAgeSelection.Invoke();
            }
            else if (AgeGateManager.Age >= AgeGateManager.LegalAge && AdMediationManager.IsSDkEnabled(AdSdk.ZAPR, AgeGateManager.Age))
            {
                // The callback is left empty, so the permission result is not acted on here.
                AndroidPermissionUtil.onAllRequiredPermissionGrantedCallback = result =>
                {
                };
                RGPluginsManager.InitializeUtilClasses();
                AndroidPermissionUtil.AskOnlyOptionalPermissions();

            }
            else
            {
                Debug.LogError("Zaper disable dont ask permission_1" + AgeGateManager.Age.ToString());

            }


        }
        /// <summary>
        /// Sound is on unless an sfx preference exists and equals 0, so a fresh install plays
        /// sounds.
        /// </summary>
        public bool GetSFXState()
        {
            if (PlayerPrefs.HasKey("sfx") && PlayerPrefs.GetInt("sfx") == 0)
            {
                return false;
            }
            return true;
        }


    }
}
