/*
 * Reports units entering, staying in and leaving a trigger collider through delegates that other
 * code assigns, and ignores colliders that are not on layer 8 or have no Unit component.
 * m_dictUnitStay maps each unit's hash code to the time its last event fired. That time limits
 * stay events to one per m_stayEventGap seconds, and the entry is removed when the unit exits.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SOLVATOR
{
public class ITrigger : MonoBehaviour
{
    private const int LayerUnit = 8;

    public delegate void TriggerFun(ITrigger trigger, Unit unit);
    public TriggerFun m_onUnitEnter;
    public TriggerFun m_onUnitStay;
    public TriggerFun m_onUnitLeave;
    public float m_stayEventGap = 1.0f;

    protected Dictionary<int, float> m_dictUnitStay = new Dictionary<int, float>();

    void OnTriggerEnter(Collider cl)
    {
        int layer = cl.gameObject.layer;
        if (layer != LayerUnit) {
            return;
        }

        Unit unit = cl.GetComponent<Unit>();
        if (unit == null) {
            return;
        }

        int hashCode = unit.GetHashCode();
        // Re-entering resets the stored time, so the first stay event comes a full gap after
        // entry.
        if (m_dictUnitStay.ContainsKey(hashCode))
        {
            m_dictUnitStay[hashCode] = Time.time;
        }
        else
        {
            m_dictUnitStay.Add(hashCode, Time.time);
        }

        if (m_onUnitEnter != null)
        {
            m_onUnitEnter(this, unit);
        }
    }

    void OnTriggerStay(Collider cl)
    {
        int layer = cl.gameObject.layer;
        if (layer != LayerUnit) {
            return;
        }

        Unit unit = cl.GetComponent<Unit>();
        if (unit == null) {
            return;
        }

        int hashCode = unit.GetHashCode();
        if (m_dictUnitStay.ContainsKey(hashCode))
        {
            // 判断触发器的触发间隔
            if (Time.time - m_dictUnitStay[hashCode] < m_stayEventGap)
            {
                return;
            }
            m_dictUnitStay[hashCode] = Time.time;
        }
        else
        {
            m_dictUnitStay.Add(hashCode, Time.time);
        }

        // 优先调用停留函数
        if (m_onUnitStay != null)
        {
            m_onUnitStay(this, unit);
        }
        // 其次为进入函数
        else if (m_onUnitEnter != null)
        {
            // When no stay delegate is set, the enter delegate fires again once per gap for as
            // long as the unit stays inside.
            m_onUnitEnter(this, unit);
        }
    }

    void OnTriggerExit(Collider cl)
    {
        int layer = cl.gameObject.layer;
        if (layer != LayerUnit) {
            return;
        }

        Unit unit = cl.GetComponent<Unit>();
        if (unit == null) {
            return;
        }

        int hashCode = unit.GetHashCode();
        if (m_dictUnitStay.ContainsKey(hashCode))
        {
            m_dictUnitStay.Remove(hashCode);
        }

        if (m_onUnitLeave != null)
        {
            m_onUnitLeave(this, unit);
        }
    }
}
}
