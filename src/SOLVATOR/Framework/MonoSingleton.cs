using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// A manager that exists once: Instance makes its object on first use, and the object
	/// survives scene loads.
	/// </summary>
	public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
	{
		private static T s_instance;

		public static T Instance
		{
			get
			{
				if (s_instance == null)
				{
					new GameObject(typeof(T).Name).AddComponent<T>();
				}
				return s_instance;
			}
		}

		public static bool HasInstance
		{
			get { return s_instance != null; }
		}

		protected virtual void Awake()
		{
			s_instance = (T)this;
			DontDestroyOnLoad(gameObject);
		}

		/// <summary>
		/// Resets the manager's state.
		/// </summary>
		public virtual void Clear()
		{
		}

		protected virtual void OnDestroy()
		{
			if (s_instance == this)
			{
				s_instance = null;
			}
		}
	}
}
