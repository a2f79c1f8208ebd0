/*
 * Runs client tasks asynchronously. execute registers the task with the server-info view and
 * counts it as running unless Silent. It then queues a coroutine that raises onTaskBegin and calls
 * the subclass's doTask. Subclasses finish by calling either setFatalError or taskSucceeded. Each
 * of these lowers the running count for non-silent tasks and raises its matching event.
 */
using System.Collections;
using System.Collections.Generic;
using QuadaTix.Framework;
using UnityEngine;
using Object = UnityEngine.Object;

public abstract class Task
{
	public Error fatalError;
	public Error minorError;

	// event launched when this task start to be execute
	public event System.Action<Task> onTaskBegin;

	// event launched when this task failed
	public event System.Action<Task, Error> onTaskFailed;

	// event launched when this task is successful
	public event System.Action<Task> onTaskSucceeded;

	public Task()
	{
		fatalError = new Error("none");

		ServerInfoBehaviour = new ServerInfoBehaviourOk();
	}

	public ServerInfoBehaviour ServerInfoBehaviour { get; set; }

	public void resetEvents()
	{
		onTaskBegin = null;
		onTaskFailed = null;
		onTaskSucceeded = null;
	}

    /// <summary>
    /// Silent must keep the same value from execute until completion, or the running-task count is
    /// raised and lowered unevenly.
    /// </summary>
    public bool Silent;

    public void execute()
    {
        if(InitManager.StaticDebug)
        {
            Debug.Log(this.GetType().ToString() + " execute");
        }

        MonoSingleton<ServerInfoView>.Instance.setTaskEvent(this, new List<ServerInfoBehaviour> { ServerInfoBehaviour });

        if (!Silent)
        {
            MonoSingleton<CoroutineManager>.Instance.RunningTasks++;
        }

        MonoSingleton< CoroutineManager>.Instance.AddCoroutine(executeASync()); 
    }

    IEnumerator executeASync()
    {
        // The first yield moves onTaskBegin and doTask to a later step of the coroutine, so they
        // do not run inside execute itself.
        yield return 0;

        if (onTaskBegin != null)
        {
            onTaskBegin(this);
        }
        doTask();
    }

    protected virtual void doTask()
	{

	}

	protected void setMinorError(Error _minorError)
	{
		minorError = _minorError;
	}

	protected void setFatalError(Error _fatalError)
	{
        if (!Silent)
        {
            MonoSingleton<CoroutineManager>.Instance.RunningTasks--;
        }

		fatalError = _fatalError;

		if (onTaskFailed != null)
		{
			onTaskFailed(this, fatalError);
			// The failure is only logged when at least one onTaskFailed handler is attached.
			Print.Log(ToString() + "- ERROR: " + fatalError.getMessage(), Color.black, true, false);
		}
	}


	protected void taskSucceeded()
	{
        if (!Silent)
        {
            MonoSingleton<CoroutineManager>.Instance.RunningTasks--;
        }

		if (onTaskSucceeded != null)
		{
			onTaskSucceeded(this);
		}
	}

}
