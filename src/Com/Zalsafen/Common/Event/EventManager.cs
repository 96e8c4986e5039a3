/*
 * Keeps three stores shared between threads, each guarded by a lock on itself: listener lists per
 * event type, request dtos waiting for replies keyed by req_id, and a queue of callbacks for the
 * main thread. DispatchEvent runs listeners at once on the caller's thread. DispatchToMainThread
 * only enqueues, and nothing runs until FixedUpdate drains the queue. A request is registered with
 * AddEventListener(dto, json), which stamps a req_id into the outgoing json. Its reply is later
 * matched back with GetDto, and the dto is dropped with RemoveEventListener(dto).
 */
namespace Com.Zalsafen.Common.Event
{
    using Com.Zalsafen.Common.Dto;
    using Com.Zalsafen.Common.Enum;
    using Com.Zalsafen.Common.JSON;
    using Com.Zalsafen.Common.Tool;
    using System.Collections.Generic;

    /// <summary>
    /// The client's events and listeners, the dtos waiting for their replies (by req_id), and the
    /// callbacks queued for the main thread. Any thread may dispatch or queue.
    /// </summary>
    public class EventManager
    {
        private Dictionary<YxEventType, List<CallFunc>> listenerDict = new Dictionary<YxEventType, List<CallFunc>>();
        private Dictionary<long, BaseDto> dtoDict = new Dictionary<long, BaseDto>();
        private Queue<MainThreadEvent> mainThreadEvents = new Queue<MainThreadEvent>();
        /// <summary>
        /// Last req_id handed out; it is only changed under the dtoDict lock, so the first request
        /// gets 1 and no two concurrent requests share an id.
        /// </summary>
        private int reqId;

        public void AddEventListener(YxEventType type, CallFunc listener)
        {
            lock (listenerDict)
            {
                List<CallFunc> list;
                if (!listenerDict.TryGetValue(type, out list))
                {
                    list = new List<CallFunc>();
                    listenerDict[type] = list;
                }
                // Adding the same listener twice keeps both entries, so it is called twice per
                // dispatch.
                list.Add(listener);
            }
        }

        public void RemoveEventListener(YxEventType type, CallFunc listener)
        {
            lock (listenerDict)
            {
                List<CallFunc> list;
                if (listenerDict.TryGetValue(type, out list))
                {
                    // List.Remove drops only the first matching entry, so a listener added twice
                    // needs two removals; an unknown type or listener is ignored.
                    list.Remove(listener);
                }
            }
        }

        /// <summary>
        /// Calls the event's listeners at once, on the calling thread.
        /// </summary>
        public void DispatchEvent(YxEventType type, object param)
        {
            CallFunc[] listeners;
            lock (listenerDict)
            {
                List<CallFunc> list;
                if (!listenerDict.TryGetValue(type, out list))
                {
                    return;
                }
                // Listeners run from this snapshot and outside the lock. Other threads are not
                // held up while they run, and a listener that adds or removes listeners changes
                // the list, not the array being iterated.
                listeners = list.ToArray();
            }
            BaseDto dto = param as BaseDto;
            if (dto != null)
            {
                // Set before any listener runs, so each listener can read which event delivered
                // the dto.
                dto.exeEvt = type;
            }
            // Listeners are not guarded here: an exception from one propagates to the dispatcher,
            // and the listeners after it are skipped.
            foreach (CallFunc listener in listeners)
            {
                listener(param);
            }
        }

        /// <summary>
        /// Gives the request a new req_id and keeps the dto until its reply comes back.
        /// </summary>
        public void AddEventListener(BaseDto dto, JSONObject json)
        {
            lock (dtoDict)
            {
                reqId++;
                // The id is written into the outgoing message, so the reply can be matched back to
                // this dto through GetDto.
                json.JustAdd("req_id", reqId);
                dtoDict[reqId] = dto;
            }
        }

        public BaseDto GetDto(long reqId)
        {
            lock (dtoDict)
            {
                BaseDto dto;
                // An unknown or already removed id leaves dto null, so the caller gets null.
                dtoDict.TryGetValue(reqId, out dto);
                return dto;
            }
        }

        public void RemoveEventListener(BaseDto dto)
        {
            if (dto == null)
            {
                return;
            }
            lock (dtoDict)
            {
                // The lookup is by dto reference, not by id, so it scans every pending entry.
                foreach (KeyValuePair<long, BaseDto> pair in dtoDict)
                {
                    if (pair.Value == dto)
                    {
                        // Removing during the foreach is only workable because the method returns
                        // at once and the enumerator is never advanced again.
                        dtoDict.Remove(pair.Key);
                        return;
                    }
                }
            }
        }

        public void DispatchToMainThread(CallFunc callFunc, object param)
        {
            MainThreadEvent evt = new MainThreadEvent();
            evt.callFuncEvents += callFunc;
            evt.param = param;
            AddMainThreadEvent(evt);
        }

        public void DispatchToMainThread(ParamDtoDelegate callFunc, BaseDto dto)
        {
            MainThreadEvent evt = new MainThreadEvent();
            evt.dtoCallFuncEvents += callFunc;
            evt.dto = dto;
            AddMainThreadEvent(evt);
        }

        public void DispatchToMainThread(VoidIntDelegate callFunc, int param)
        {
            MainThreadEvent evt = new MainThreadEvent();
            evt.callVoidIntFuncEvents += callFunc;
            evt.intParam = param;
            AddMainThreadEvent(evt);
        }

        private void AddMainThreadEvent(MainThreadEvent evt)
        {
            lock (mainThreadEvents)
            {
                mainThreadEvents.Enqueue(evt);
            }
        }

        /// <summary>
        /// Runs the queued callbacks; called on the main thread. A callback that throws is logged
        /// and the rest still run.
        /// </summary>
        public void FixedUpdate()
        {
            while (true)
            {
                MainThreadEvent evt;
                // One event is dequeued per lock, and it runs after the lock is released, so
                // callbacks can queue new events without blocking. Events queued while the loop is
                // running are drained in this same call.
                lock (mainThreadEvents)
                {
                    if (mainThreadEvents.Count == 0)
                    {
                        return;
                    }
                    evt = mainThreadEvents.Dequeue();
                }
                try
                {
                    evt.Execute();
                }
                catch (System.Exception e)
                {
                    DebugTool.LogError("[EventManager.FixedUpdate] exception : ", e.Message, e.StackTrace);
                }
            }
        }
    }
}
