// Stand-in for Unity's MonoBehaviour and coroutines (UnityEngine): messages by reflection, coroutines on the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == this) routine.done = true; }
		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in Engine.coroutines) if (c.owner == this && c.root == routine) c.done = true; }
		public void StopAllCoroutines() { Engine.StopCoroutines(this); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		/// <summary>
		/// The wait is measured against Engine.time, which advances by FrameTime each frame with no
		/// time scale, while Unity's WaitForSeconds follows scaled time.
		/// </summary>
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		readonly List<Coroutine> waiters = new List<Coroutine>();
		internal object wait;
		internal int frame;
		internal double until;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			root = routine;
			stack.Push(routine);
		}

		// ready in the coroutine pass of a frame after the one that yielded
		internal bool Ready()
		{
			if (done || frame >= Engine.frame) return false;
			if (wait is WaitForSeconds) return Engine.time >= until - 1e-6;
			return !(wait is Coroutine) && !(wait is WaitForEndOfFrame);
		}

		// runs to the next yield; nested IEnumerators run inside
		internal void Step()
		{
			wait = null;
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Finish(); return; }
				if (done) return;
				if (!moved)
				{
					stack.Pop();
					if (stack.Count == 0) { Finish(); return; }
					continue;
				}
				object y = top.Current;
				frame = Engine.frame;
				if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
				Coroutine c = y as Coroutine;
				if (c != null)
				{
					if (c.done) continue;
					c.waiters.Add(this);
				}
				if (y is WaitForSeconds) until = Engine.time + ((WaitForSeconds)y).seconds;
				wait = y;
				return;
			}
		}

		void Finish()
		{
			done = true;
			Coroutine[] ws = waiters.ToArray();
			waiters.Clear();
			foreach (Coroutine w in ws) if (!w.done && ReferenceEquals(w.wait, this)) w.Step();
		}
	}
}
