/*
 * Routes received GSF messages to handlers by message id. Each registration also records the
 * cipher and HMAC types used to unwrap that message. Connector calls DoDispatch from its receive
 * callback thread.
 */
using System;
using System.Collections.Generic;
using marble.gsf.error;
using marble.gsf.protocol;
using marble.crypto;
using marble.gsf;

namespace marble.gsf
{
    public class GsfDispatcher
    {
        public class DispatchItem
        {
            public CipherType cipherType;
            public HMACType hmacType;

            public DispatcherFunc dispatchDelegate;
            public DispatchItem()
            {
            }
        }

        public delegate void DispatcherFunc (marble.gsf.protocol.GSFMessage gsfMessage, marble.gsf.error.GSFErrorCode gsfErrorCode);

        Dictionary<int, DispatchItem> dispatchDic_;

        public GsfDispatcher()
        {
            dispatchDic_ = new Dictionary<int, DispatchItem>();
        }

        public void AddDispatch(DispatcherFunc dispatchDelegate, CipherType cipherType, HMACType hmacType, object msg)
        {
            DispatchItem item          = new DispatchItem();
            item.dispatchDelegate      = dispatchDelegate;
            item.cipherType            = cipherType;
            item.hmacType              = hmacType;

            // Reads the id by calling msg's public msgid getter through reflection. If the type
            // has no such getter, GetMethod returns null and the Invoke call throws.
            object objRetMemInfo = msg.GetType().GetMethod("get_msgid").Invoke(msg, null);
            int msgId = Convert.ToInt32(objRetMemInfo);

            // A later registration for the same id replaces the earlier one.
            if (dispatchDic_.ContainsKey(msgId))
            {
                dispatchDic_.Remove(msgId);
            }

            dispatchDic_[msgId] = item;
        }

        public void DoDispatch (GSFMessage gsfMessage)
        {
            int msgId = gsfMessage.header.msgId;
            // Messages whose id has no registration are dropped without notice.
            if (dispatchDic_.ContainsKey(msgId))
            {
                DispatchItem item = dispatchDic_[msgId];
                GSFErrorCode errorCode = GSFErrorCode.ERROR_NONE;
                // The return value is not checked. The handler is still called and learns of a
                // failed decrypt or HMAC check only through errorCode.
                GSFSerializer.DeserializeGSFMessage(item.cipherType, item.hmacType, ref gsfMessage, ref errorCode);
                item.dispatchDelegate.Invoke(gsfMessage, errorCode);
            }
        }
    } // public class GsfDispatcher
} // namespace marble.gsf
