using UnityEngine;

/// <summary>
/// Logs analytics events to Flurry through the device's Java side; a timed event runs until its
/// matching end call.
/// </summary>
public class ByteFlurryUI : MonoBehaviour
{
    public static ByteFlurryUI Instance;

    private const string FlurryAgent = "com.flurry.android.FlurryAgent";

    private void Awake()
    {
        Instance = this;
    }

    public void StartFlurryEvent(string eventName)
    {
        CallAgent("logEvent", eventName);
    }

    public void StartFlurryTimedEvent(string eventName)
    {
        CallAgent("logEvent", eventName, true);
    }

    public void EndFlurryTimedEvent(string eventName)
    {
        CallAgent("endTimedEvent", eventName);
    }

    private static void CallAgent(string method, params object[] args)
    {
        using (AndroidJavaClass agent = new AndroidJavaClass(FlurryAgent))
        {
            agent.CallStatic(method, args);
        }
    }
}
