/*
 * An integer range with percent conversion, clamping and field equality, plus a settings record
 * whose equality compares only Mode and Type. FixChart uses Range(0, Count-1) to turn a grid index
 * into a percent readout.
 */
using System;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;
using System.Windows.Forms;
namespace FixChart
{
	public class Range
	{			
		private int min;
		/// <summary>
		/// A Range built with no arguments spans 0..100.
		/// </summary>
		private int max = 100;

		public Range()
		{
		}
		public Range(int inMin, int inMax)
		{
			min = inMin;
			max = inMax;
		}

		public int Max
		{
			get
			{
				return max;
			}
			set
			{
				max = value;
			}
		}

		public int Min
		{
			get
			{
				return min;
			}
			set
			{
				min = value;
			}
		}
		public int GetRange
		{
			get { return max - min; }
		}

		/// <summary>
		/// Compares fields only; null equals only null.
		/// </summary>
		public static bool operator !=(Range r1, Range r2)
		{
			if (ReferenceEquals(r1, null) || ReferenceEquals(r2, null))
				return !ReferenceEquals(r1, r2);
			if(r1.min != r2.min || r1.max != r2.max)
				return true;
			return false;
		}

		public static bool operator ==(Range r1, Range r2)
		{
			if (ReferenceEquals(r1, null) || ReferenceEquals(r2, null))
				return ReferenceEquals(r1, r2);
			if(r1.min != r2.min || r1.max != r2.max)
				return false;
			return true;
		}
		/// <summary>
		/// Scales real by 100/(max-min), then adds Min: Range(0,9) maps 3 to 33, and Range(10,20)
		/// maps 5 to 60.
		/// </summary>
		public int ToPercent(int real)
		{
			return (int)((float)(real * 100d)/(max - min))+ Min;
		}
		/// <summary>
		/// Scales a percent back to span units, then adds Min: Range(0,200) maps 50 to 100.
		/// </summary>
		public int ToRealValue(int pst)
		{
			return (int) (pst *(max-min)/100f) + Min;
		}
		/// <summary>
		/// Both ends are inclusive.
		/// </summary>
		public bool InRange(int real)
		{
			if(real >= min && real <= max)
				return true;
			return false;
		}
		/// <summary>
		/// The max test comes first, so with min 10 and max 5 a value of 7 returns 5.
		/// </summary>
		public int KeepInRange(int real)
		{
			if (real > max)
				return max;
			if (real < min)
				return min;
			return real;
		}
		/// <summary>
		/// Copies only the bounds; a null argument throws NullReferenceException.
		/// </summary>
		public virtual void Copy(Range a)
		{
			Min = a.Min;
			Max = a.Max;
		}
	}

    /// <summary>
    /// Use is copied by Copy but ignored by ==, != and Equals.
    /// </summary>
    public class SmartFanData
    {
        public bool Use;
        public SmartFanMode Mode = SmartFanMode.AutomaticMode;
        public SmartFanDefault Type;

        public SmartFanData()
        { }
        public SmartFanData(bool inUse, SmartFanMode inMode, SmartFanDefault inType)
        {
            Use = inUse;
            Mode = inMode;
            Type = inType;
        }
        /// <summary>
        /// Source must be a SmartFanData, or the cast throws InvalidCastException.
        /// </summary>
        public virtual void Copy(object Source)
        {
            SmartFanData SourceSFD = (SmartFanData)Source;
            Use =SourceSFD.Use;
            Mode = SourceSFD.Mode;
            Type = SourceSFD.Type;
        }
        /// <summary>
        /// Uses the overloaded !=, so any obj that is not a SmartFanData becomes null and compares
        /// unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
                if (obj as SmartFanData != this)
                    return false;
                return true;
        }
        /// <summary>
        /// Defined as the negation of ==.
        /// </summary>
        public static bool operator !=(SmartFanData r1, SmartFanData r2)
        {
            if (r1 == r2)
                return false;
            return true;
        }
        public static bool operator ==(SmartFanData r1,SmartFanData r2)
        {
            if (ReferenceEquals(r1, null) || ReferenceEquals(r2, null))
                return ReferenceEquals(r1, r2);
            if (r1.Mode != r2.Mode || r1.Type != r2.Type)
                return false;
            return true;
        }
    }
}
