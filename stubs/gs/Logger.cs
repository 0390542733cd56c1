// Stand-in for the gs backend SDK's logger: writes through the engine's Debug.
using UnityEngine;

namespace gs.log
{
	public class Logger
	{
		private readonly string name;

		public Logger(string name)
		{
			this.name = name;
		}

		public void Error(string message)
		{
			Debug.LogError("[" + name + "] " + message);
		}

		public void Warn(string format, params object[] args)
		{
			Debug.LogWarning("[" + name + "] " + string.Format(format, args));
		}

		public void Info(string format, params object[] args)
		{
			Debug.Log("[" + name + "] " + string.Format(format, args));
		}
	}
}
