// Stand-in for the App42 cloud push service (com.shephertz.app42.paas.sdk.csharp). There is no
// server here: device tokens are kept in memory per user and printed.
using System;
using System.Collections.Generic;

namespace com.shephertz.app42.paas.sdk.csharp
{
    public interface App42CallBack
    {
        void OnSuccess(object response);
        void OnException(Exception ex);
    }

    public static class App42API
    {
        internal static string apiKey, secretKey;
        static readonly PushNotificationService push = new PushNotificationService();

        public static void Initialize(string apiKey, string secretKey)
        {
            App42API.apiKey = apiKey;
            App42API.secretKey = secretKey;
        }

        public static PushNotificationService BuildPushNotificationService() { return push; }
    }

    public class PushNotificationService
    {
        readonly Dictionary<string, string> tokens = new Dictionary<string, string>();

        public void StoreDeviceToken(string userName, string deviceToken, string deviceType, App42CallBack callBack)
        {
            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(deviceToken))
            {
                callBack.OnException(new ArgumentException("user and token are required"));
                return;
            }
            // Tokens stay in process memory and the callback runs before the call returns, whereas
            // the real SDK stores them on App42's servers.
            tokens[userName] = deviceToken;
            Console.WriteLine("app42: token " + deviceToken + " (" + deviceType + ") stored for " + userName);
            callBack.OnSuccess(userName);
        }
    }
}
