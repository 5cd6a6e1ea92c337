// Stand-in for the Android activity (com.unity3d.player.UnityPlayer.currentActivity): records and prints each call; billing answers unpaid.
using System.Collections.Generic;
using UnityEngine;

namespace Device
{
    public static class UnityPlayerActivity
    {
        public static readonly List<string> Calls = new List<string>();

        // only a test sets it: the store then answers paid
        public static bool Paid { get; set; }

        private static int orders;

        /// <summary>
        /// No Java code runs here. Every call is only recorded; the two billing methods get a
        /// canned reply delivered as a message a frame later, and every call returns null.
        /// </summary>
        public static object Call(string method, object[] args)
        {
            string call = method + "(" + string.Join(", ", args ?? new object[0]) + ")";
            lock (Calls) Calls.Add(call);
            Debug.Log("[Activity] " + call);
            if (method == "onBuyDragonGemsOfferButtonClicked")
            {
                if (Paid)
                {
                    orders++;
                    string data = "{\"orderId\":\"GPA.0000-" + orders + "\",\"packageName\":\"com.example.menugame\",\"productId\":\"" + args[0]
                        + "\",\"purchaseTime\":0,\"purchaseState\":0,\"developerPayload\":\"\",\"purchaseToken\":\"token-" + orders + "\"}";
                    UnitySendMessage("QQShopBuyStoneView", "GoogleServicePurchaseDataCallback", "signature-" + orders + "[SPLIT]" + data);
                }
                else
                    UnitySendMessage("QQShopBuyStoneView", "GoogleServicePurchaseErrorCallback", "unpaid");
            }
            else if (method == "onShowTapJoy")
            {
                if (Paid)
                    UnitySendMessage("QQShopBuyStoneView", "onTajoyRewardCallback", "10");
                else
                    UnitySendMessage("QQShopBuyStoneView", "GoogleServicePurchaseErrorCallback", "unpaid");
            }
            return null;
        }

        // like the device: the message reaches the object on a later frame
        private static void UnitySendMessage(string objectName, string methodName, string arg)
        {
            new GameObject("UnitySendMessage").AddComponent<PendingMessage>().Set(objectName, methodName, arg);
        }
    }

    public class PendingMessage : MonoBehaviour
    {
        private string objectName, methodName, arg;

        public void Set(string objectName, string methodName, string arg)
        {
            this.objectName = objectName;
            this.methodName = methodName;
            this.arg = arg;
        }

        void Update()
        {
            GameObject target = GameObject.Find(objectName);
            if (target != null)
                target.SendMessage(methodName, arg);
            Destroy(gameObject);
        }
    }
}
