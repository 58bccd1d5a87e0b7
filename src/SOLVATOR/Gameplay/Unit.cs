using System.Collections.Generic;
using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// States a buff puts a unit in.
	/// </summary>
	public enum UnitState
	{
		None,
		Rage
	}

	/// <summary>
	/// A unit's attributes. Rage is kept in thousandths of a pip.
	/// </summary>
	public class UnitAttrSet
	{
		public int level;
		public int curHP;
		public int maxHP;
		public int curRage;
		public int maxRage;
		public int phyDam;
		public int phyDef;
		public int hitRate;
		public int avoidRate;
		public int breakDef;

		/// <summary>
		/// Fighting power: a tenth of the HP, twice attack and defence, and the rates as they are.
		/// </summary>
		public int power
		{
			get { return maxHP / 10 + phyDam * 2 + phyDef * 2 + hitRate + avoidRate + breakDef; }
		}

		public void zero()
		{
			maxHP = phyDam = phyDef = hitRate = avoidRate = breakDef = 0;
		}

		public void addAttr(UnitAttrSet other)
		{
			addAttrPercent(other, 100);
		}

		/// <summary>
		/// Adds that percent of the other's attributes, rounded down.
		/// </summary>
		public void addAttrPercent(UnitAttrSet other, int percent)
		{
			maxHP += other.maxHP * percent / 100;
			phyDam += other.phyDam * percent / 100;
			phyDef += other.phyDef * percent / 100;
			hitRate += other.hitRate * percent / 100;
			avoidRate += other.avoidRate * percent / 100;
			breakDef += other.breakDef * percent / 100;
		}
	}

	/// <summary>
	/// A fighter in a scene: its attributes and the buffs on it.
	/// </summary>
	public class Unit : MonoBehaviour
	{
		/// <summary>
		/// The sprite of the unit's portrait.
		/// </summary>
		public string m_guiPhoto = string.Empty;

		/// <summary>
		/// Whether the unit fights on its own.
		/// </summary>
		public bool AIEnable;

		protected UnitAttrSet m_finalAttrSet = new UnitAttrSet();

		protected List<Buff> m_buffs = new List<Buff>();

		public UnitAttrSet FinalAttrSet
		{
			get { return m_finalAttrSet; }
		}

		public bool IsRage
		{
			get { return getBuff(UnitState.Rage) != null; }
		}

		public void addBuff(Buff buff)
		{
			m_buffs.Add(buff);
		}

		/// <summary>
		/// The running buff of that state, or null.
		/// </summary>
		public Buff getBuff(UnitState state)
		{
			return m_buffs.Find(buff => buff.m_state == state && !buff.IsFinish);
		}

		/// <summary>
		/// How far the running buff of that state has gone, 0 with none.
		/// </summary>
		public float getBuffProcess(UnitState state)
		{
			Buff buff = getBuff(state);
			return buff == null ? 0f : buff.Process;
		}

		/// <summary>
		/// Deals each buff's damage once a gap and drops the buffs that have finished.
		/// </summary>
		void Update()
		{
			foreach (Buff buff in m_buffs.ToArray())
			{
				if (buff.m_damageFun != null && buff.m_damageGap > 0 && Utility.curTime - buff.m_lastDamageTime >= buff.m_damageGap)
				{
					buff.m_lastDamageTime = Utility.curTime;
					buff.m_damageFun(buff, this);
				}
				if (buff.IsFinish)
				{
					m_buffs.Remove(buff);
					if (buff.m_finishFun != null)
					{
						buff.m_finishFun(buff, this);
					}
				}
			}
		}
	}
}
