// Stand-in for Unity's yield instructions: Coroutine, WaitForSeconds and WaitForEndOfFrame.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	/// <summary>A running routine; yielding it makes the caller wait until it ends.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_owner;
		internal readonly IEnumerator m_routine;
		internal bool m_done;
		/// <summary>What it last yielded, the frame it did so, and when that wait ends.</summary>
		internal object m_wait;
		internal int m_frame;
		internal int m_endFrame;
		internal double m_resumeTime;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_owner = owner;
			m_routine = routine;
		}
	}

	/// <summary>Waits that much game time.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;

		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	/// <summary>Resumes at the end of the current frame.</summary>
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
