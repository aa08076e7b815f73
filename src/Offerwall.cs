/*
 * Wraps an Android Java plugin object, built in the constructor with the wallet element name as
 * its one argument.
 */
using UnityEngine;

public class Offerwall : MonoBehaviour {

    /// <summary>
    /// The Android Object
    /// </summary>
	AndroidJavaObject offerwallPlugin;

    public Offerwall(string walletElementName)
    {
        offerwallPlugin = new AndroidJavaObject("com.vmax.unity.plugin.android.OfferwallPlugin", new object[] { walletElementName });
    }
}
