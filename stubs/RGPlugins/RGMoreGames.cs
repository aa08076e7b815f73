// Stand-in for the RGPlugins more-games wall: online it is ready and printed when shown.
using UnityEngine;

namespace RGMoreGames
{
    public class RGMoreGameManger
    {
        static RGMoreGameManger instance;

        public static RGMoreGameManger Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new RGMoreGameManger();
                }
                return instance;
            }
        }

        public bool bIsMoreGameInitilized
        {
            get { return Application.internetReachability != NetworkReachability.NotReachable; }
        }

        public void ShowMoreGames()
        {
            Debug.Log("Ad: more games shown");
        }
    }
}
