/*
 * Hosts shared coroutines and counts running tasks, showing the loading layer while the count is
 * above zero.
 */
using System.Collections;
using QuadaTix.Framework;

public class CoroutineManager : MonoSingleton<CoroutineManager>
{
    private int runningTasks;
    public int RunningTasks
    {
        get
        {
            return runningTasks;
        }
        set
        {
            // A negative value is clamped to 0, so one decrement too many hides the loading layer
            // instead of leaving a negative count.
            if (value < 0)
            {
                value = 0;
            }

            runningTasks = value;
            
            if (value != 0)
            {
                UIManager.Instance.Switch(Layer.Loading, UIAction.Show);
            }
            else
            {
                UIManager.Instance.Switch(Layer.Loading, UIAction.Hide);
            }
        }
    }

    public void AddCoroutine(IEnumerator coroutine)
    {
        StartCoroutine(coroutine);
    }
}
