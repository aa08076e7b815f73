/*
 * Keeps the user's age and the legal age in static caches backed by PlayerPrefs, with -1 marking a
 * value not yet loaded, so storage is read at most once until a setter runs. Both setters write
 * through to storage. IsMinor compares the two and, while no legal age is stored, first tries a
 * remote variable.
 */
using UnityEngine;
using RGPlugins;

namespace AgeGate
{
    public class AgeGateManager
    {
        private const string USER_AGE_KEY = "Age_Gate_User_Age";
        private const string LEGAL_AGE_KEY = "Age_Gate_Legal_Age";

        public static float Age
        {
            get
            {
                // Stays -1 when no age was ever stored, so IsMinor then reports a minor.
                if (age == -1 && PlayerPrefs.HasKey(USER_AGE_KEY))
                {
                    age = PlayerPrefs.GetFloat(USER_AGE_KEY);
                }

                return age;
            }
            set
            {
                age = value;
                PlayerPrefs.SetFloat(USER_AGE_KEY, age);
            }
        }

        public static float LegalAge
        {
            get
            {
                if (legalAge == -1)
                {
                    // Falls back to 13 when nothing is stored; the fallback is cached but not
                    // written.
                    legalAge = PlayerPrefs.GetFloat(LEGAL_AGE_KEY, 13);
                }

                return legalAge;
            }
            set
            {
                legalAge = value;
                PlayerPrefs.SetFloat(LEGAL_AGE_KEY, legalAge);
            }
        }

        public static bool IsMinor
        {
            get
            {
                if (Debug.isDebugBuild)
                {
                    Debug.Log("Age: " + Age + ", LegalAge: " + LegalAge);
                }

                // The remote legal age is fetched while none is stored yet.
                if (!PlayerPrefs.HasKey(LEGAL_AGE_KEY))
                {
                    // The cache holds 13 until a remote value arrives; offline or with an empty
                    // remote value nothing is written, so the fetch is tried again on the next
                    // call.
                    legalAge = 13;
                    if (Application.internetReachability != NetworkReachability.NotReachable)
                    {
                        string remoteLegalAge = PluginsManager.GetVariableValue("Legal_Age");
                        if (!string.IsNullOrEmpty(remoteLegalAge))
                        {
                            // Going through the setter persists the value, so later calls skip the
                            // fetch.
                            LegalAge = int.Parse(remoteLegalAge);
                        }
                    }
                }
                return Age < LegalAge;
            }
        }

        private static float age = -1f;
        private static float legalAge = -1;
    }
}
