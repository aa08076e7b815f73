/*
 * Keeps the payload of the current A/B experiment, taken from RG_GOWManager events, in PlayerPrefs
 * and as a parsed ABTestingData object. The singleton is created on first access to Instance, and
 * its constructor subscribes the start and end handlers at that moment. A start event saves the
 * raw JSON and then parses it. UpdatePayloadData can also rebuild PayloadData from JSON that was
 * saved earlier. An end event deletes the stored key and clears PayloadData.
 */
using System;
using RGPlugins.GOW;
using UnityEngine;
using System.Collections.Generic;

/*GAME  vERSION : 1.4 UPDATE START*/
[Serializable]
public class ABTestingData
{
    /// <summary>
    /// The JSON payload is deserialized into these lists by JsonUtility.
    /// </summary>
    public List<CollectibleProbability> CollectibleProbabilities = new List<CollectibleProbability>();

    public List<int> ReviveCost = new List<int>();
    public List<PricingItem> PricingToolItems = new List<PricingItem>();

}

[Serializable]
public class PricingItem
{
    public string Name;
    public int Price1;
    public int Price2;
    public int Price3;
    public bool IsOnDiscount;
    public string Discount;
    public bool IsOnSale = true;
}

public class ABTestingManager
{
    private const string CLASS_NAME = "ABTestingManager.";
    /// <summary>
    /// Stays null until Instance is first read, so no experiment events are handled before then.
    /// </summary>
    private static ABTestingManager _instance;
    public static ABTestingManager Instance
    {
        get { 
            if (_instance == null) { 
                _instance = new ABTestingManager(); 
            } return _instance; }
    }
    private ABTestingManager()
    {
        RG_GOWManager.onExperimentStart += CanStartExperiment;
        RG_GOWManager.onExperimentEnded += OnExperimentEnded;
    }

    public void Initialize()
    {
       
    }
    
    public static string EXPERIMENT_KEY = "GOW_EXPERIMENT";
    public ABTestingData PayloadData;

    /// <summary>
    /// Leaves PayloadData unchanged when the key is missing or its value is empty.
    /// </summary>
    public void UpdatePayloadData()
    {
        if (PlayerPrefs.HasKey(EXPERIMENT_KEY))
        {
            var payload = PlayerPrefs.GetString(EXPERIMENT_KEY, string.Empty);

            Debug.LogError("GOW  SetExperimentPayload start payload  :: " + payload);

            if (!string.IsNullOrEmpty(payload))
            {
                PayloadData = JsonUtility.FromJson<ABTestingData>(payload);
            }
        }
    }

    /// <summary>
    /// Returns false for a null experiment or an empty payload. Otherwise it saves the payload,
    /// re-parses it and returns true.
    /// </summary>
    private bool CanStartExperiment(Experiment experiment)
    {
        Debug.LogError(CLASS_NAME + " CanStartExperiment");

        if (experiment == null)
        {
            return false;
        }
        if (string.IsNullOrEmpty(experiment.payload))
        {
            return false;
        }
        Debug.LogError("Experiment start id: " + experiment.id + " key: " + experiment.key + " grpkey: " +
                       experiment.groupKey + " sig: " + experiment.signature);

        if (!string.IsNullOrEmpty(experiment.payload))
        {
            // The payload is saved before it is parsed, so a later UpdatePayloadData call can
            // restore it.
            PlayerPrefs.SetString(EXPERIMENT_KEY, experiment.payload);
            PlayerPrefs.Save();

            UpdatePayloadData();
        }

        return true;
    }

    /// <summary>
    /// A null experiment leaves both the stored key and PayloadData untouched.
    /// </summary>
    private void OnExperimentEnded(Experiment experiment)
    {
        Debug.LogError(CLASS_NAME + " OnExperimentEnded");

        if (experiment != null)
        {
            Debug.LogError("Experiment ended id: " + experiment.id + " key: " + experiment.key + " grpkey: " +
                           experiment.groupKey + " sig: " + experiment.signature);
            Debug.LogError("Experiment ended payload " + experiment.payload);

            if (PlayerPrefs.HasKey(EXPERIMENT_KEY))
            {
                PlayerPrefs.DeleteKey(EXPERIMENT_KEY);
            }

            // Readers of PayloadData must handle null once an experiment has ended.
            PayloadData = null;
        }

    }

    /*GAME  vERSION : 1.4 UPDATE END*/
}
