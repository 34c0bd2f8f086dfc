/*
 * Maps each numeric message id to a handler delegate in a fixed array of 2102 slots, and passes
 * incoming JSON text to whatever is registered for that id. RegTrigger and UnregTrigger claim or
 * clear a whole slot. The Sub variants add or remove single delegates from a slot's invocation
 * list. HttpMgr calls Do once for each message it parses from a reply.
 */
using UnityEngine;
using UI;

namespace Net
{
    public class DataTriggerMgr : Singleton<DataTriggerMgr>
    {
        /// <summary>
        /// Indexed by the numeric MsgId, so every id used here must be below 2102.
        /// </summary>
        private MsgDataTrigger[] triggers = new MsgDataTrigger[2102];


        public DataTriggerMgr()
        {
        }

        /// <summary>
        /// Succeeds only when the slot is empty; an existing handler is never replaced, and false
        /// is returned instead.
        /// </summary>
        public bool RegTrigger(MsgId id, MsgDataTrigger trigger)
        {
            int index = (int)id;
            if (triggers[index] == null)
            {
                triggers[index] = trigger;
                return true;
            }
            return false;
        }

        public bool RegTriggerSub(MsgId id, MsgDataTrigger trigger)
        {
            int index = (int)id;
            // Delegate combination also works on an empty slot (null plus a delegate gives that
            // delegate), so this always succeeds.
            triggers[index] += trigger;
            return true;
        }

        public bool UnregTrigger(MsgId id)
        {
            int index = (int)id;
            if (triggers[index] != null)
            {
                // Clears the whole slot, including every delegate added through RegTriggerSub.
                triggers[index] = null;
                return true;
            }

            return false;
        }

        public bool UnregTriggerSub(MsgId id, MsgDataTrigger trigger)
        {
            int index = (int)id;

            if (triggers[index] != null)
            {
                // Removes the last matching delegate from the list; when it was the only one, the
                // slot becomes null.
                triggers[index] -= trigger;

                return true;
            }

            return false;
        }

        public void Do(int msgId, string json)
        {
            if (msgId >= triggers.Length)
            {
                Debuger.LogError("Error DataTriggerMgr.Do:msgId(" + msgId + "),json(" + json + ")");
                return;
            }

            if (triggers[msgId] != null)
            {
                // A combined slot invokes its delegates in the order they were added.
                triggers[msgId](json);
            }
        }
    }
}
