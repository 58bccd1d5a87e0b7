using System.Collections.Generic;
using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// A screen that exists once. Its object is cloned from the view of the same name on first
	/// use; show activates it and fills it through reset, hide deactivates it.
	/// </summary>
	public class IBaseUI<T> : MonoBehaviour where T : IBaseUI<T>
	{
		private static T s_instance;

		/// <summary>
		/// The widget on the screen's root, whose alpha fades the whole screen.
		/// </summary>
		protected UIWidget m_uiWidget;

		private MonoBehaviour m_parentUI;

		public static T Instance
		{
			get
			{
				if (s_instance == null)
				{
					IBaseUIShareData.cloneUIPrefab(typeof(T).Name);
				}
				return s_instance;
			}
		}

		public static void simpleShow(object arg1 = null, object arg2 = null, object arg3 = null)
		{
			Instance.show(arg1, arg2, arg3);
		}

		/// <summary>
		/// For a screen whose arguments are callbacks, such as UIBlackFade's.
		/// </summary>
		public static void simpleShow(System.Action arg1, System.Action arg2, object arg3)
		{
			Instance.show(arg1, arg2, arg3);
		}

		public static void simpleHide()
		{
			if (s_instance != null)
			{
				s_instance.hide();
			}
		}

		public static bool isSimpleShow()
		{
			return s_instance != null && s_instance.isShow();
		}

		protected virtual void Awake()
		{
			s_instance = (T)this;
			DontDestroyOnLoad(gameObject);
			m_uiWidget = GetComponent<UIWidget>() ?? gameObject.AddComponent<UIWidget>();
		}

		protected virtual void OnDestroy()
		{
			if (s_instance == this)
			{
				s_instance = null;
			}
		}

		protected virtual void Update()
		{
		}

		public virtual void show(object arg1, object arg2, object arg3)
		{
			gameObject.SetActive(true);
			reset(arg1, arg2, arg3);
		}

		public virtual void reset(object arg1, object arg2, object arg3)
		{
		}

		public void reset(object arg1)
		{
			reset(arg1, null, null);
		}

		public void reset(object arg1, object arg2)
		{
			reset(arg1, arg2, null);
		}

		public virtual void hide()
		{
			m_parentUI = null;
			gameObject.SetActive(false);
		}

		public bool isShow()
		{
			return gameObject.activeSelf;
		}

		/// <summary>
		/// Records the screen that opened this one, such as the screen a message box asks for.
		/// </summary>
		public void setParentUI(MonoBehaviour parentUI)
		{
			m_parentUI = parentUI;
		}

		public bool isChildUI(MonoBehaviour parentUI)
		{
			return m_parentUI != null && m_parentUI == parentUI;
		}
	}

	public static class IBaseUIShareData
	{
		private static readonly List<MonoBehaviour> s_sceneReleaseUIs = new List<MonoBehaviour>();

		/// <summary>
		/// Marks a screen to be destroyed when the scene changes.
		/// </summary>
		public static void regeditSceneReleaseUI(MonoBehaviour ui)
		{
			s_sceneReleaseUIs.Add(ui);
		}

		/// <summary>
		/// Destroys the screens that belong to the scene being left.
		/// </summary>
		public static void releaseSceneUI()
		{
			foreach (MonoBehaviour ui in s_sceneReleaseUIs)
			{
				if (ui != null)
				{
					Object.Destroy(ui.gameObject);
				}
			}
			s_sceneReleaseUIs.Clear();
		}

		public static GameObject cloneUIPrefab(string name)
		{
			return (GameObject)Object.Instantiate(Resources.Load("UI/" + name));
		}

		/// <summary>
		/// A widget cloned from the view of its type's name, under parent, shown or hidden.
		/// </summary>
		public static T cloneWidget<T>(Transform parent, bool active) where T : Component
		{
			T widget = cloneUIPrefab(typeof(T).Name).GetComponent<T>();
			widget.transform.parent = parent;
			widget.gameObject.SetActive(active);
			return widget;
		}
	}
}
