// Stand-in for the GreedyGame SDK (GreedyGame.Runtime): in-game float ad units; no branded campaign exists here, so units keep their default art; clicks are printed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GreedyGame.Runtime
{
    public class GreedyGameAgent
    {
        static GreedyGameAgent instance;

        public static GreedyGameAgent Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GreedyGameAgent();
                }
                return instance;
            }
        }

        readonly Dictionary<GameObject, string> units = new Dictionary<GameObject, string>();

        /// <summary>Registers a float unit; the callback gets the default texture, not a branded one.</summary>
        public void registerGameObject(GameObject target, Texture2D defaultTexture, string unitId, Action<string, Texture2D, bool> onTexture)
        {
            units[target] = unitId;
            Debug.Log("Ad: float unit " + unitId + " registered");
            if (onTexture != null)
            {
                onTexture(unitId, defaultTexture, false);
            }
        }

        public void unregisterGameObject(GameObject target)
        {
            string unitId;
            if (units.TryGetValue(target, out unitId))
            {
                units.Remove(target);
                Debug.Log("Ad: float unit " + unitId + " removed");
            }
        }

        public void showEngagementWindow(string unitId)
        {
            Debug.Log("Ad: float unit " + unitId + " engagement window shown");
        }

        public void startEventRefresh()
        {
            Debug.Log("Ad: float units refreshed");
        }
    }

    /// <summary>The SDK's campaign loader component; nothing to load here.</summary>
    public class GreedyCampaignLoader : MonoBehaviour
    {
    }
}
