// Stand-in for the Unity engine (UnityEngine.Coroutine and yield instructions, SceneManagement): coroutines on the simulated clock.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>Done from the start here: nothing loads in the background.</summary>
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get { return true; } }

		public float progress { get { return 1f; } }
	}

	/// <summary>A running coroutine: a stack of enumerators (a yielded IEnumerator runs nested) and what it waits for.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool finished;
		object wait;
		int frame;
		double until;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
			stack.Push(routine);
		}

		internal void Stop() { finished = true; }

		/// <summary>Coroutines waiting for this one go on at once, as in Unity.</summary>
		void Finish()
		{
			finished = true;
			foreach (Coroutine co in Frames.coroutines.ToArray())
				if (co.wait == this && !co.finished) co.Step();
		}

		internal bool Ready(bool endOfFrame)
		{
			if (finished) return false;
			if (wait is WaitForEndOfFrame) return endOfFrame && Frames.FrameCount >= frame;
			if (endOfFrame) return false;
			if (wait is WaitForSeconds) return Time.now >= until - 1e-6 && Frames.FrameCount > frame;
			if (wait is WWW) return ((WWW)wait).isDone;
			if (wait is Coroutine) return ((Coroutine)wait).finished;
			if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
			return Frames.FrameCount >= frame;
		}

		/// <summary>Runs until the next yield; an exception is logged and ends this coroutine only.</summary>
		internal void Step()
		{
			while (!finished)
			{
				IEnumerator e = stack.Peek();
				bool more;
				try
				{
					more = e.MoveNext();
				}
				catch (Exception ex)
				{
					Debug.LogError(ex);
					stack.Clear();
					more = false;
				}
				if (!more)
				{
					if (stack.Count > 0) stack.Pop();
					if (stack.Count == 0) Finish();
					continue;
				}
				if (e.Current is IEnumerator)
				{
					stack.Push((IEnumerator)e.Current);
					continue;
				}
				wait = e.Current;
				frame = Frames.inFrame ? Frames.FrameCount : Frames.FrameCount + 1;
				if (wait is WaitForSeconds)
				{
					until = Time.now + ((WaitForSeconds)wait).seconds;
					frame = Frames.FrameCount;
				}
				else if (!(wait is WaitForEndOfFrame)) frame = Frames.FrameCount + 1;
				return;
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>There are no scenes here: the operation is done at once and nothing changes.</summary>
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return new AsyncOperation(); }
	}
}
