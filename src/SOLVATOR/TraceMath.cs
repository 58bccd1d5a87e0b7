/*
 * Moves an object toward a target every frame along a curve that arcs upward. traceTrans sets up
 * homing on a moving Transform: each frame the curve is rebuilt from the current position, and the
 * object steps speed times deltaTime along its start direction. tracePos sets up flight to a fixed
 * point: the curve stays anchored at the start position, and the object is placed at the curve
 * parameter speed times elapsed time over distance. The object turns itself off once it arrives.
 * Both factories reuse or add the component and reset the elapsed time, and the value 99999 in
 * m_targetPos marks that no fixed point is set.
 */
using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// 飞行轨迹.
	/// </summary>
	public class TraceMath : MonoBehaviour {
		public float m_traceSpeed = 2;
		public float m_flyHeight = 2;
		public Transform m_targetTrans = null;
		public Vector3 m_targetPos;
		public float m_targetHeightOffset = 0;
		
		protected Transform m_cacheTrans;
		protected Vector3 m_startPos;
		protected float m_timeElapse;
		
		protected Bezier m_bezier = new Bezier(Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero);
		void Awake()
		{
			m_cacheTrans = transform;
			m_cacheTrans.forward = Vector3.up;
		}
		
		void Update () 
		{
			m_timeElapse += Time.deltaTime;
			
			// The Equals check also catches a target whose Unity object has been destroyed.
			if (m_targetTrans != null && !m_targetTrans.Equals(null)) 
			{
				Vector3 tPos = m_targetTrans.position;
				tPos.y += m_targetHeightOffset;
				
				Vector3 pos =  m_cacheTrans.position;
				float dis = Vector3.Distance(tPos, pos);
				
				if (dis > 0.01f)
				{
					m_bezier.p0 = pos;
					m_bezier.p3 = tPos;
					
					// The lift is capped at a fifth of the distance: at dis 5 with m_flyHeight 2
					// it is min(2, 1) = 1.
					m_bezier.p1 = Vector3.Lerp(pos, tPos, 0.2f) - pos + new Vector3(0, Mathf.Min(m_flyHeight, dis * 0.2f), 0);
					
					// The sample only gives a direction. At dis 10 the parameter is 0.1, and at
					// dis 0.5 it clamps to 1.
					Vector3 newPos = m_bezier.GetPointAtTime(Mathf.Clamp01(1.0f / dis));
					
					if (!global::Config.RuntimeState.isEqual(newPos, pos, 0.01f))
					{
						Vector3 dir = (newPos - pos).normalized;
						pos += (dir * m_traceSpeed * Time.deltaTime);
						m_cacheTrans.position = pos;
						m_cacheTrans.forward = dir;
					}
				}
			}
			else if (m_targetPos.x < 99998f)
			{
				float dis = Vector3.Distance(m_targetPos, m_startPos);
				
				if (dis > 0.01f)
				{
					m_bezier.p0 = m_startPos;
					m_bezier.p3 = m_targetPos;
					
					m_bezier.p1 = Vector3.Lerp(m_startPos, m_targetPos, 0.5f) - m_startPos + new Vector3(0, m_flyHeight, 0);
					
					// With speed 2 and dis 10, the parameter reaches 1 after 5 seconds.
					float t = m_traceSpeed * m_timeElapse;
					Vector3 pos = m_cacheTrans.position;
					Vector3 newPos = m_bezier.GetPointAtTime(Mathf.Clamp01(t / dis));
					
					if (!global::Config.RuntimeState.isEqual(newPos, pos, 0.01f))
					{
						Vector3 dir = (newPos - pos).normalized;
						m_cacheTrans.position = newPos;
						m_cacheTrans.forward = dir;
					}
					
					// Turns the component off within 0.1 of the fixed target.
					if (Vector3.Distance(m_targetPos, newPos) < 0.1f)
					{
						enabled = false;
					}
				}
				else
				{
					enabled = false;
				}
			
			}
			else 
			{
				enabled = false;
			}
		}
		
		public static TraceMath traceTrans(Transform trans, Transform target, float speed, float heightOffset)
		{
			TraceMath t = trans.gameObject.GetComponent<TraceMath>();
			
			if (t == null)
			{
				t = trans.gameObject.AddComponent<TraceMath>();
			}
			
			t.m_targetTrans = target;
			// Sets the sentinel so that, if the target is later destroyed, the fixed-point branch
			// is skipped and the component disables itself.
			t.m_targetPos = new Vector3(99999, 99999, 99999);
			t.m_traceSpeed = speed;
			t.m_targetHeightOffset = heightOffset;
			t.m_flyHeight = 2;
			
			t.m_startPos = trans.position;
			t.m_timeElapse = 0;
			
			t.enabled = true;
			
			return t;
		}
		
		public static TraceMath tracePos(Transform trans, Vector3 target, float speed, float flyHeight)
		{
			TraceMath t = trans.gameObject.GetComponent<TraceMath>();
			
			if (t == null)
			{
				t = trans.gameObject.AddComponent<TraceMath>();
			}
			
			t.m_targetTrans = null;
			t.m_targetPos = target;
			t.m_traceSpeed = speed;
			t.m_flyHeight = flyHeight;
			
			t.m_startPos = trans.position;
			t.m_timeElapse = 0;
			
			t.enabled = true;
			
			return t;
		}
	}
}
