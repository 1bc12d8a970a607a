// Stand-in for the engine (the host, not rebuilt): MonoBehaviour's life cycle (Awake, Start,
// Update, LateUpdate, run by Host), Invoke / InvokeRepeating by method name and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal sealed class Pending
		{
			public string method;
			public float due;
			public float repeat = -1f;
		}

		[RuntimeOnly] internal bool awoken;
		[RuntimeOnly] internal bool started;
		[RuntimeOnly] internal readonly List<Pending> invokes = new List<Pending>();
		[RuntimeOnly] internal readonly List<Coroutine> routines = new List<Coroutine>();

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>A parameterless method of this script (private ones too), or null.</summary>
		internal MethodInfo Method(string name)
		{
			var key = (GetType(), name);
			if (!methods.TryGetValue(key, out MethodInfo m))
			{
				for (Type t = GetType(); t != null && m == null; t = t.BaseType)
					m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = m;
			}
			return m;
		}

		internal void Call(string name)
		{
			MethodInfo m = Method(name);
			if (m == null) return;
			Host.Guard(name, () => m.Invoke(this, null));
		}

		public void Invoke(string methodName, float time)
		{
			invokes.Add(new Pending { method = methodName, due = Time.time + time });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invokes.Add(new Pending { method = methodName, due = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke() { invokes.Clear(); }

		/// <summary>Runs the routine to its first yield now; Host resumes it later.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var r = new Coroutine { body = routine };
			if (Host.Step(r)) routines.Add(r);
			return r;
		}

		public void StopCoroutine(IEnumerator routine) { routines.RemoveAll(r => r.body == routine); }
	}

	public sealed class Coroutine
	{
		internal IEnumerator body;
		internal float resumeAt;
		internal int resumeFrame;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
