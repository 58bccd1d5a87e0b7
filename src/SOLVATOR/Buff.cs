/*
 * Holds a timed status effect: a UnitState, an integer value, a radius, a damage interval and
 * three callbacks for attribute changes, periodic damage and finishing. The constructor stores
 * these and calls setDuration, which turns a relative duration into an absolute end time read from
 * Utility.curTime. RemainTime, Process and IsFinish all derive their answers from that end time,
 * and a non-positive duration marks the effect as having no end.
 */
using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// buff 实体类.
	/// </summary>
    public class Buff
    {
        public UnitState m_state;
        public int m_value;
        public float m_radius = 2.0f;
        public float m_damageGap = -1;
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the game time at which
        /// the buff was created.
        /// </summary>
        public float m_lastDamageTime = Utility.curTime;

        private float m_duration;
        private float m_end;

        public AttrAdditionFun m_attrAdditionFun;
        public DamageFun m_damageFun;
        public BuffFinishFun m_finishFun;


        public delegate void AttrAdditionFun(Buff buff, UnitAttrSet unitAttrSet);
        public delegate void DamageFun(Buff buff, Unit unit);
        public delegate int BuffFinishFun(Buff buff, Unit unit);

        public Buff(UnitState state, int value, float duration, float damageGap, AttrAdditionFun attrAdditionFun,
            DamageFun damageFun, BuffFinishFun finishFun)
        {
			m_state = state;
			m_value = value;
            m_attrAdditionFun = attrAdditionFun;
            m_damageFun = damageFun;
            m_finishFun = finishFun;
            this.m_damageGap= damageGap;

            setDuration(duration);
        }

        public float RemainTime
        {
            get
            {
                // An end of -1 means the buff has no end, so -1 is returned rather than a time.
                if (m_end <= 0)
                {
                    return -1;
                }
                else if (Utility.curTime < m_end)
                {
                    return m_end - Utility.curTime;
                }

                return 0;
            }
        }

        public float Process
        {
            get
            {
                if (m_end > 0)
                {
                    // With a 4 second duration and 1 second left, this gives 1 - 1/4 = 0.75; once
                    // the end passes, RemainTime is 0 and this is 1.
                    return 1f - RemainTime / m_duration;
                }

                return 0;
            }
        }

        public bool IsFinish
        {
            get
            {
                // A buff without an end time never reports finished here.
                if (m_end <= 0)
                {
                    return false;
                }
                else if (Utility.curTime < m_end)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Restarts the timer from the current time, so with curTime 10 and val 5 the buff ends at
        /// 15; a val of 0 or below stores -1 as the end.
        /// </summary>
        public void setDuration(float val)
        {
            m_duration = val;
            if (val <= 0)
            {
                m_end = -1;
            }
            else
            {
                m_end = Utility.curTime + val;
            }
        }
    }
}
