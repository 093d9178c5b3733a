/*
 * Sends analytics to Flurry. A session starts when the component starts, using the iOS and Android
 * IDs from the inspector. After that, the methods log stage starts, endless-mode starts and
 * purchases. PaymentCheck turns a product index from 0 to 7 into a product ID, a transaction ID
 * and a price. It then reports one unit in USD through the Android payment call.
 */
using UnityEngine;

namespace TORVONO
{
    public class FlurryManager : MonoBehaviour
    {
        public string androidID;
        public string iosID;

        private void Start()
        {
            FlurryAnalytics.Instance.SetDebugLogEnabled(true);
            // The iOS ID is passed before the Android ID.
            FlurryAnalytics.Instance.StartSession(iosID, androidID, true);
        }

        public void StartStageCheck(int stageNum)
        {
            // For example, stageNum 3 logs the event "STAGE_3_START".
            FlurryAnalytics.Instance.LogEvent("STAGE_" + stageNum + "_START");
        }

        public void EndlessModeStart()
        {
            FlurryAnalytics.Instance.LogEvent("ENDLESS_MODE_START");
        }

        /// <summary>
        /// Even indices cost 0.99 and odd ones cost 4.99. For example, num 3 logs rotate_60 as
        /// 10cube_iap_04 at 4.99. Any index outside 0 to 7 logs nothing.
        /// </summary>
        public void PaymentCheck(int num)
        {
            int Quantity = 1;
            // Price is reset to 0.99 on every call. Only the odd-index branches raise it.
            double Price = 0.99;
            string Currency = "USD";
            // The device's unique identifier is sent as the receipt signature, not a store
            // receipt.
            string ReceiptSignature = SystemInfo.deviceUniqueIdentifier;

            if (num == 0)
            {
                string ProductID = "hammer_5";
                string TransactionID = "10cube_iap_01";
                FlurryAnalyticsAndroid.LogPayment(ProductID, TransactionID, Quantity, Price, Currency, ReceiptSignature, null);
            }
            else if (num == 1)
            {
                string ProductID = "hammer_30";
                string TransactionID = "10cube_iap_02";
                Price = 4.99;
                FlurryAnalyticsAndroid.LogPayment(ProductID, TransactionID, Quantity, Price, Currency, ReceiptSignature, null);
            }
            else if (num == 2)
            {
                string ProductID = "rotate_10";
                string TransactionID = "10cube_iap_03";
                FlurryAnalyticsAndroid.LogPayment(ProductID, TransactionID, Quantity, Price, Currency, ReceiptSignature, null);
            }
            else if (num == 3)
            {
                string ProductID = "rotate_60";
                string TransactionID = "10cube_iap_04";
                Price = 4.99;
                FlurryAnalyticsAndroid.LogPayment(ProductID, TransactionID, Quantity, Price, Currency, ReceiptSignature, null);
            }
            else if (num == 4)
            {
                string ProductID = "refresh_10";
                string TransactionID = "10cube_iap_05";
                FlurryAnalyticsAndroid.LogPayment(ProductID, TransactionID, Quantity, Price, Currency, ReceiptSignature, null);
            }
            else if (num == 5)
            {
                string ProductID = "refresh_60";
                string TransactionID = "10cube_iap_06";
                Price = 4.99;
                FlurryAnalyticsAndroid.LogPayment(ProductID, TransactionID, Quantity, Price, Currency, ReceiptSignature, null);
            }
            else if (num == 6)
            {
                string ProductID = "revert_20";
                string TransactionID = "10cube_iap_07";
                FlurryAnalyticsAndroid.LogPayment(ProductID, TransactionID, Quantity, Price, Currency, ReceiptSignature, null);
            }
            else if (num == 7)
            {
                string ProductID = "revert_120";
                string TransactionID = "10cube_iap_08";
                Price = 4.99;
                FlurryAnalyticsAndroid.LogPayment(ProductID, TransactionID, Quantity, Price, Currency, ReceiptSignature, null);
            }
        }
    }
}
