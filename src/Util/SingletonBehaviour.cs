/*
 * Keeps the first instance of each subclass alive across scene loads and destroys later copies.
 */
using UnityEngine;

namespace Util
{
	public abstract class SingletonBehaviour<T> : MonoBehaviour where T : SingletonBehaviour<T>
	{
		public static T Instance { get; private set; }

		protected virtual void Awake()
		{
			if (Instance == null)
			{
				DontDestroyOnLoad(gameObject);
				Instance = (T)this;
			}
			else
			{
				// The whole duplicate GameObject is destroyed, not just this component; subclasses
				// overriding Awake must call base.
				Destroy(gameObject);
			}
		}
	}
}
