// Stand-in for the billing store's Java side behind DraveLio/IAP (the in-app purchase plugin class com.fenreto.iap.unity.FacebookRaven): a local store that answers unpaid.
using System;
using System.Collections.Generic;
using System.Linq;

namespace JavaSide
{
    /// <summary>
    /// The store the IAP classes talk to. Calls that answer take the callback GameObject name and method first,
    /// like the plugin's native entry points, and answer by UnitySendMessage with a JSON object
    /// {"response": ResultCode, "message": text, ...}. A purchase does not complete: it answers
    /// PURCHASE_INCOMPLETE (9) unless a test has called <see cref="PayNextPurchase"/> first; only then is it
    /// answered OK with the purchase, which stays among the remaining (unconsumed) transactions until consumed.
    /// </summary>
    public static class BillingStore
    {
        public const string ClassName = "com.fenreto.iap.unity.FacebookRaven";

        // DraveLio.IAP.ResultCode
        const int OK = 0;
        const int INITIALIZE_FAIL = 1;
        const int PARAMETER_INVALIDATE = 2;
        const int PURCHASE_INCOMPLETE = 9;

        static bool created;
        static string zone;
        static int paymentsAllowed;
        static readonly List<Dictionary<string, object>> remaining = new List<Dictionary<string, object>>();

        /// <summary>
        /// For tests only: lets the next purchase be paid. Nothing else in the build calls it, so the game's own
        /// purchases stay unpaid.
        /// </summary>
        public static void PayNextPurchase()
        {
            paymentsAllowed++;
        }

        public static object Call(string method, object[] args)
        {
            switch (method)
            {
                case "setZone":
                    zone = JavaBridge.Str(args, 0);
                    return null;
                case "setUseQuasarenLog":
                case "setUseSkuAlert":
                case "setQuasarenLogUrl":
                    Console.WriteLine("[Billing stand-in] {0}({1})", method, JavaBridge.Str(args, 0));
                    return null;
                case "createIAP":
                    created = true;
                    Answer(args, OK, "Local store ready (" + JavaBridge.Str(args, 2) + (zone != null ? ", " + zone : string.Empty) + ")", null, null);
                    return true;
                case "getRemainTransactions":
                    if (!Created(args)) return null;
                    Answer(args, OK, string.Empty, "purchases", remaining.Cast<object>().ToList());
                    return null;
                case "consume":
                    if (!Created(args)) return null;
                    Consume(args);
                    return null;
                case "purchase":
                    if (!Created(args)) return null;
                    Purchase(args);
                    return null;
                case "skuList":
                    if (!Created(args)) return null;
                    // The local store lists no market products: the game's own table stays the only catalogue.
                    Answer(args, OK, string.Empty, "skus", new List<object>());
                    return null;
                case "antiFraud":
                    if (!Created(args)) return null;
                    Console.WriteLine("[Billing stand-in] unfinished purchase registered: {0}", JavaBridge.Str(args, 2));
                    Answer(args, OK, string.Empty, null, null);
                    return null;
            }
            throw new MissingMethodException(ClassName, method);
        }

        static bool Created(object[] args)
        {
            if (created)
                return true;
            Answer(args, INITIALIZE_FAIL, "createIAP first", null, null);
            return false;
        }

        static void Purchase(object[] args)
        {
            Dictionary<string, object> request = Json.Deserialize(JavaBridge.Str(args, 2) ?? string.Empty) as Dictionary<string, object>;
            if (request == null)
            {
                Answer(args, PARAMETER_INVALIDATE, "Purchase data is not JSON", null, null);
                return;
            }
            if (paymentsAllowed <= 0)
            {
                Console.WriteLine("[Billing stand-in] purchase left unpaid");
                Answer(args, PURCHASE_INCOMPLETE, "Payment not completed", null, null);
                return;
            }
            paymentsAllowed--;
            Dictionary<string, object> purchase = new Dictionary<string, object>(request);
            purchase["transactionIdOnMarket"] = "LOCAL." + Guid.NewGuid().ToString("N");
            purchase["purchaseTime"] = JavaBridge.NowMillis();
            purchase["receipt"] = "local-test-receipt";
            purchase["signature"] = string.Empty;
            remaining.Add(purchase);
            Answer(args, OK, "Paid (test)", "purchase", purchase);
        }

        static void Consume(object[] args)
        {
            object list = Json.Deserialize(JavaBridge.Str(args, 2) ?? string.Empty);
            List<object> items = list as List<object> ?? (list is Dictionary<string, object> ? new List<object> { list } : null);
            if (items == null)
            {
                Answer(args, PARAMETER_INVALIDATE, "Consume data is not JSON", null, null);
                return;
            }
            int consumed = 0;
            foreach (Dictionary<string, object> item in items.OfType<Dictionary<string, object>>())
            {
                object marketId;
                if (item.TryGetValue("transactionIdOnMarket", out marketId))
                    consumed += remaining.RemoveAll(p => Equals(p["transactionIdOnMarket"], marketId));
            }
            Answer(args, OK, consumed + " consumed", null, null);
        }

        static void Answer(object[] args, int response, string message, string key, object value)
        {
            Dictionary<string, object> answer = new Dictionary<string, object>
            {
                { "response", response },
                { "message", message },
            };
            if (key != null)
                answer[key] = value;
            JavaBridge.UnitySendMessage(JavaBridge.Str(args, 0), JavaBridge.Str(args, 1), Json.Serialize(answer));
        }
    }
}
