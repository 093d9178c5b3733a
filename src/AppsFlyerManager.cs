/*
 * Reports gameplay and in-app purchase events to the AppsFlyer analytics SDK from a Unity
 * component. Start sets up and starts the SDK once, using the Inspector-assigned androidID both as
 * the key and as the init argument, so the tracking methods should only be called after Start has
 * run. StartStageCheck and EndlessModeStart record which game mode began. PaymentCheck maps an
 * item index to a fixed product name and price and sends them as two rich events. Every payload is
 * a new string-to-string dictionary, so numbers such as revenue, quantity and stage are sent as
 * text.
 */
using UnityEngine;
using System.Collections.Generic;

public class AppsFlyerManager : MonoBehaviour {

    /// <summary>
    /// Set in the Inspector; Start hands it to the SDK twice, as the developer key and as the init
    /// key, so whatever is stored here reaches the SDK as is.
    /// </summary>
    public string androidID;
    public string iosID;

    void Start()
    {
        // Debug mode is set before init so it is already in effect when the SDK starts.
        AppsFlyer.setIsDebug(true);
        AppsFlyer.setAppsFlyerKey(androidID);
        AppsFlyer.setAppID("YOUR_APP_ID");
        // The second argument names the GameObject that receives the SDK's callback messages, so a
        // scene object with exactly that name must exist for callbacks to arrive.
        AppsFlyer.init(androidID, "AppsFlyerTrackerCallbacks");
    }

    public void StartStageCheck(int stageNum)
    {
        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        eventValue.Add("game_mode", "stage_mode");
        // The key repeats the event name and the value labels the stage; for example stageNum 7
        // gives "stage_7".
        eventValue.Add("stage_mode_start","stage_" + stageNum.ToString());
        AppsFlyer.trackRichEvent("stage_mode_start", eventValue );
    }

    public void EndlessModeStart()
    {
        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        eventValue.Add("game_mode", "endless_mode");
        // The value is the constant "1", so each call reports one endless-mode start.
        eventValue.Add("endless_mode_start", "1");
        AppsFlyer.trackRichEvent("endless_mode_start", eventValue);
    }

    /// <summary>
    /// Index 0 to 7 picks a product in pairs per item type (hammer, rotate, refresh, revert): even
    /// indices are priced 0.99 USD and odd ones 4.99 USD. Any other value, including negatives,
    /// sends nothing. For example num 3 sends a purchase named rotate_60 with revenue 4.99.
    /// </summary>
    public void PaymentCheck(int num)
    {
        if (num == 0)
        {
            // Each branch sends the same two events: first a purchase with name, revenue, currency
            // and a quantity of 1, then an af_level_achieved event that repeats the product as
            // content id with content type item.
            Dictionary<string, string> eventValue = new Dictionary<string, string>();
            eventValue.Add("name", "hammer_5");
            eventValue.Add("revenue", "0.99");
            eventValue.Add("currency", "USD");
            eventValue.Add("quantity", "1");
            AppsFlyer.trackRichEvent("purchase", eventValue);

            // Built with a collection initializer, which calls Add for each pair, so a repeated
            // key here would throw when the dictionary is built.
            AppsFlyer.trackRichEvent("af_level_achieved", new Dictionary<string, string>() {
                        { "af_content_id", "hammer_5"}, { "af_content_type","item"},
                        { "af_revenue", "0.99" }, { "af_currency", "USD" } }
            );
        }
        else if(num == 1)
        {
            // Same two-event pattern as index 0, for hammer_30 at 4.99.
            Dictionary<string, string> eventValue = new Dictionary<string, string>();
            eventValue.Add("name", "hammer_30");
            eventValue.Add("revenue", "4.99");
            eventValue.Add("currency", "USD");
            eventValue.Add("quantity", "1");
            AppsFlyer.trackRichEvent("purchase", eventValue);

            AppsFlyer.trackRichEvent("af_level_achieved", new Dictionary<string, string>() {
                        { "af_content_id", "hammer_30" },{ "af_content_type","item"},
                        { "af_revenue", "4.99" }, { "af_currency", "USD" } }
            );
        }
        else if (num == 2)
        {
            // Same pattern for rotate_10 at 0.99.
            Dictionary<string, string> eventValue = new Dictionary<string, string>();
            eventValue.Add("name", "rotate_10");
            eventValue.Add("revenue", "0.99");
            eventValue.Add("currency", "USD");
            eventValue.Add("quantity", "1");
            AppsFlyer.trackRichEvent("purchase", eventValue);

            AppsFlyer.trackRichEvent("af_level_achieved", new Dictionary<string, string>() {
                        { "af_content_id", "rotate_10" },{ "af_content_type","item"},
                        { "af_revenue", "0.99" }, { "af_currency", "USD" } }
            );
        }
        else if (num == 3)
        {
            Dictionary<string, string> eventValue = new Dictionary<string, string>();
            eventValue.Add("name", "rotate_60");
            eventValue.Add("revenue", "4.99");
            eventValue.Add("currency", "USD");
            eventValue.Add("quantity", "1");
            AppsFlyer.trackRichEvent("purchase", eventValue);

            AppsFlyer.trackRichEvent("af_level_achieved", new Dictionary<string, string>() {
                        { "af_content_id", "rotate_60"},{ "af_content_type","item"},
                        { "af_revenue", "4.99" }, { "af_currency", "USD" } }
            );
        }
        else if (num == 4)
        {
            // Same pattern for refresh_10 at 0.99; index 5 below is refresh_60 at 4.99.
            Dictionary<string, string> eventValue = new Dictionary<string, string>();
            eventValue.Add("name", "refresh_10");
            eventValue.Add("revenue", "0.99");
            eventValue.Add("currency", "USD");
            eventValue.Add("quantity", "1");
            AppsFlyer.trackRichEvent("purchase", eventValue);

            AppsFlyer.trackRichEvent("af_level_achieved", new Dictionary<string, string>() {
                        { "af_content_id", "refresh_10"},{ "af_content_type","item"},
                        { "af_revenue", "0.99" }, { "af_currency", "USD" } }
            );
        }
        else if (num == 5)
        {
            Dictionary<string, string> eventValue = new Dictionary<string, string>();
            eventValue.Add("name", "refresh_60");
            eventValue.Add("revenue", "4.99");
            eventValue.Add("currency", "USD");
            eventValue.Add("quantity", "1");
            AppsFlyer.trackRichEvent("purchase", eventValue);

            AppsFlyer.trackRichEvent("af_level_achieved", new Dictionary<string, string>() {
                        { "af_content_id", "refresh_60" },{ "af_content_type","item"},
                        { "af_revenue", "4.99" }, { "af_currency", "USD" } }
            );
        }
        else if (num == 6)
        {
            // Same pattern for revert_20 at 0.99; index 7 below is revert_120 at 4.99.
            Dictionary<string, string> eventValue = new Dictionary<string, string>();
            eventValue.Add("name", "revert_20");
            eventValue.Add("revenue", "0.99");
            eventValue.Add("currency", "USD");
            eventValue.Add("quantity", "1");
            AppsFlyer.trackRichEvent("purchase", eventValue);

            AppsFlyer.trackRichEvent("af_level_achieved", new Dictionary<string, string>() {
                        { "af_content_id", "revert_20" },{ "af_content_type","item"},
                        { "af_revenue", "0.99" }, { "af_currency", "USD" } }
            );
        }
        else if (num == 7)
        {
            Dictionary<string, string> eventValue = new Dictionary<string, string>();
            eventValue.Add("name", "revert_120");
            eventValue.Add("revenue", "4.99");
            eventValue.Add("currency", "USD");
            eventValue.Add("quantity", "1");
            AppsFlyer.trackRichEvent("purchase", eventValue);

            AppsFlyer.trackRichEvent("af_level_achieved", new Dictionary<string, string>() {
                        { "af_content_id", "revert_120" },{ "af_content_type","item"},
                        { "af_revenue", "4.99" }, { "af_currency", "USD" } }
            );
        }
    }
}
