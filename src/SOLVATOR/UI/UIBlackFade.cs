using System;
using System.Collections;
using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// Fades the screen to black over the given seconds, calls the first callback, fades back
	/// over as long, then hides and calls the second.
	/// </summary>
	public class UIBlackFade : IBaseUI<UIBlackFade>
	{
		public override void reset(object arg1, object arg2, object arg3)
		{
			base.reset(arg1, arg2, arg3);
			StopAllCoroutines();
			StartCoroutine(fade((Action)arg1, (Action)arg2, (float)arg3));
		}

		private IEnumerator fade(Action onBlack, Action onEnd, float time)
		{
			for (float t = 0f; t < time; t += Time.deltaTime)
			{
				m_uiWidget.alpha = t / time;
				yield return null;
			}
			m_uiWidget.alpha = 1f;
			onBlack?.Invoke();
			for (float t = 0f; t < time; t += Time.deltaTime)
			{
				m_uiWidget.alpha = 1f - t / time;
				yield return null;
			}
			hide();
			onEnd?.Invoke();
		}
	}
}
