/*
 * Registers the Android device for push notifications through two routes. At startup, Awake
 * subscribes to Google Cloud Messaging events, initializes push and initializes App42 with the
 * inspector keys. RegisterForPush is called from GPlayLoginAndLB once a player connects; it asks
 * the cloud messaging service to register the device and also drives the App42 Java push service
 * through JNI. When registration succeeds, OnRegistered stores the registration id with App42
 * under the connected player's name. getLastMessage asks the Java service for its last message.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;

public class PushUI : MonoBehaviour
{

    //Required Data
    public const string UnityRegistrationMethod = "StoreDeviceId";
    /// <summary>
    /// Passed to the Java service as the first registration argument; it names the public Success
    /// method below.
    /// </summary>
    private const string CallBackMethod = "Success";
    public static PushUI Instance;
    public string ApiKey;
    public string SecretKey;
    public string GoogleProjectNo;
    public string DeviceType = "Android";
    private AndroidJavaObject pushService = null;
    private AndroidJavaObject playerActivityContext = null;

    private void Awake()
    {
        Instance = this;
        SA_Singleton<GoogleCloudMessageService>.instance.addEventListener("cloud_message_service_registration_failed", OnRegFailed);
        SA_Singleton<GoogleCloudMessageService>.instance.addEventListener("cloud_message_service_registration_recived", OnRegistered);
        SA_Singleton<GoogleCloudMessageService>.instance.addEventListener("cloud_message_loaded", OnMessageLoaded);
        SA_Singleton<GoogleCloudMessageService>.instance.InitPushNotifications();
        // App42 is initialized here so that OnRegistered can build its push notification service
        // later.
        com.shephertz.app42.paas.sdk.csharp.App42API.Initialize(ApiKey, SecretKey);
    }
    public void RegisterForPush()
    {
        SA_Singleton<GoogleCloudMessageService>.instance.RgisterDevice();
        object[] projectNoArgs = new object[1];
        projectNoArgs[0] = GoogleProjectNo;
        // These are positional arguments to the Java registerForNotification call, in this order:
        // callback method name, app title, then registration method name.
        object[] registerArgs = new object[3];
        registerArgs[0] = CallBackMethod;
        registerArgs[1] = "Sail : A Glacial Journey";
        registerArgs[2] = UnityRegistrationMethod;
        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            // The running Unity activity serves as the Android context that the Java push service
            // instance is created with.
            playerActivityContext = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            using (AndroidJavaClass pushServiceClass = new AndroidJavaClass("com.shephertz.app42.android.pushservice.App42PushService"))
            {
                if (pushServiceClass != null)
                {
                    pushService = pushServiceClass.CallStatic<AndroidJavaObject>("instance", playerActivityContext);
                    pushService.Call("setProjectNo", projectNoArgs);
                    pushService.Call("registerForNotification", registerArgs);
                }
            }
        }
    }
    /// <summary>
    /// Asks the Java push service for its last message.
    /// </summary>
    public void getLastMessage()
    {
        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            // The activity and service instance are fetched again rather than reused from the
            // fields, so this call does not depend on RegisterForPush having run first.
            playerActivityContext = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            using (AndroidJavaClass pushServiceClass = new AndroidJavaClass("com.shephertz.app42.android.pushservice.App42PushService"))
            {
                if (pushServiceClass != null)
                {
                    pushService = pushServiceClass.CallStatic<AndroidJavaObject>("instance", playerActivityContext);
                    pushService.Call("getLastMessage");
                }
            }
        }
    }
    private void OnRegFailed()
    {      
    }
    private void OnRegistered()
    {
        // The Google Play player's name serves as the App42 user, so this depends on
        // GPlayLoginAndLB.currentPlayer having been set by the connection handler.
        App42API.BuildPushNotificationService().StoreDeviceToken(GPlayLoginAndLB.currentPlayer.name, SA_Singleton<GoogleCloudMessageService>.instance.registrationId, DeviceType, new UnityCallBack());
    }
    private void OnMessageLoaded()
    {    
    }
    private void Update()
    {      
    }
    public void Success(string msg)
    {      
    }
    /// <summary>
    /// Callback for the App42 token store; the success and error results are both ignored.
    /// </summary>
    private class UnityCallBack : App42CallBack
    {
        public void OnSuccess(System.Object response)
        {           
        }
        public void OnException(System.Exception ex)
        {          
        }
    }
}
