// Stand-in for Unity's engine: coroutines and what they wait for.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float until;
		internal int frame;
		internal bool done;

		internal bool Ready()
		{
			if (owner.destroyed || !owner.gameObject.activeInHierarchy)
				return false;
			if (wait is Coroutine)
				return ((Coroutine)wait).done;
			if (wait is CustomYieldInstruction)
				return !((CustomYieldInstruction)wait).keepWaiting;
			if (frame == Host.frame)
				return false;
			return !(wait is WaitForSeconds) || Time.time >= until;
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
}
