/*
 * Lets any thread queue a coroutine, which a MainThreadDispatcher instance then starts on Unity's
 * main thread in its next Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainThreadDispatcher : MonoBehaviour
{
    static Queue<System.Collections.IEnumerator> _coroutineQueue = new Queue<System.Collections.IEnumerator>();
    static object _lock = new object();

    public void Update()
    {
        // Uses the same lock as enqueuing, so coroutines added from other threads are not lost
        // while the queue is drained.
        lock (_lock)
        {
            while (_coroutineQueue.Count > 0) 
                StartCoroutine(_coroutineQueue.Dequeue());
        }
    }

    //execute on main thread
    public static void ExecuteCoroutineOnMainThread(IEnumerator coroutine)
    {
        lock (_lock)
        {
            _coroutineQueue.Enqueue(coroutine);
        }
    }
}
