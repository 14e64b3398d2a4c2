/*
 * Hands actions from any caller over to Unity's frame loop. queueEvent appends under a lock, and
 * each Update moves everything queued into a second list and runs it in order. The static
 * QueueEvent entry points go through the instance set in Awake, and they silently drop the action
 * when there is none yet.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ISEventProcessor : MonoBehaviour
{
    public static ISEventProcessor Instance = null;
    
    protected object __queueLock = new object();

    protected List<Action> __queuedEvents = new List<Action>();
    protected List<Action> __executingEvents = new List<Action>();

    public static void QueueEvent(Action _action)
    {
        if (Instance != null)
        {
            Instance.queueEvent(_action);
        }
    }

    public static void QueueEvent<T>(Action<T> _action, T _param)
    {
        // The parameter is captured in a closure so it reaches the action when it runs later.
        QueueEvent(() => _action(_param));
    }

    public void queueEvent(Action _action)
    {
        lock (__queueLock)
        {
            __queuedEvents.Add(_action);
        }
    }

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        moveQueuedEventsToExecuting();
        // Actions run outside the lock, so one that queues more does not block, and those new
        // actions wait for the next Update. Each action is removed before it is invoked, so if one
        // throws, the rest stay in the list and run next frame.
        while (__executingEvents.Count > 0)
        {
            var action = __executingEvents[0];
            __executingEvents.RemoveAt(0);
            action();
        }
    }

    protected void moveQueuedEventsToExecuting()
    {
        lock (__queueLock)
        {
            while (__queuedEvents.Count > 0)
            {
                var e = __queuedEvents[0];
                __executingEvents.Add(e);
                __queuedEvents.RemoveAt(0);
            }
        }
    }
}
