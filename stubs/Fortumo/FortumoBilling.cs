// Stand-in for the Fortumo mobile-payments plug-in (mp.demo.FortumoBilling): every payment request ends unpaid.
using UnityEngine;

namespace mp.demo
{
    public class FortumoBilling : MonoBehaviour
    {
        public void MakePaymentRequest()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Debug.Log("Billing: Fortumo payment not available (offline)");
                return;
            }
            Debug.Log("Billing: Fortumo payment asked, not paid");
        }
    }
}
