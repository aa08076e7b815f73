// Stand-in for the RGPlugins A/B experiment service (GOW): the running experiment is the one shipped in Resources/GOW_Experiment.json.
using System;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace RGPlugins.GOW
{
    public class Experiment
    {
        public string id;
        public string key;
        public string groupKey;
        public string signature;
        public string payload;
    }

    /// <summary>
    /// GOW_Experiment.json holds {"id", "key", "groupKey", "signature", "payload"}; payload is the
    /// experiment's JSON (an object or a string). A listener that subscribes to onExperimentStart is
    /// told of the shipped experiment at once, as the service does once it has fetched it; with no
    /// file there is no experiment.
    /// </summary>
    public static class RG_GOWManager
    {
        static Func<Experiment, bool> startListeners;

        public static event Func<Experiment, bool> onExperimentStart
        {
            add
            {
                startListeners += value;
                Experiment experiment = LoadShippedExperiment();
                if (experiment != null)
                {
                    bool started = value(experiment);
                    Debug.Log("GOW: experiment " + experiment.key + (started ? " started" : " declined"));
                }
            }
            remove
            {
                startListeners -= value;
            }
        }

        public static event Action<Experiment> onExperimentEnded;

        static Experiment LoadShippedExperiment()
        {
            TextAsset asset = Resources.Load<TextAsset>("GOW_Experiment");
            if (asset == null || string.IsNullOrEmpty(asset.text))
            {
                return null;
            }
            JObject data = JObject.Parse(asset.text);
            Experiment experiment = new Experiment();
            experiment.id = (string)data["id"];
            experiment.key = (string)data["key"];
            experiment.groupKey = (string)data["groupKey"];
            experiment.signature = (string)data["signature"];
            JToken payload = data["payload"];
            if (payload != null)
            {
                experiment.payload = payload.Type == JTokenType.String ? (string)payload : payload.ToString(Newtonsoft.Json.Formatting.None);
            }
            return experiment;
        }
    }
}
