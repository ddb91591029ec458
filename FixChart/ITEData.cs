/*
 * Holds the ITE curve parameters (start temperature, PWM, slope and DeltaT) on top of
 * SmartFanData, with a field copy, a one-line text dump and value equality. == compares Mode,
 * Type, Temp, PWM and DeltaT exactly but counts slopes as equal when they differ by less than 0.5.
 * Equals and != both go through ==.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace FixChart
{
    public class ITEData : SmartFanData
    {
        public int Temp = 43;
        public int PWM = 28;
        public float Slope = 5;
        public int DeltaT = 3;

        public ITEData() : base() { }
        /// <summary>
        /// Slope arrives as an int and is stored in the float field, so this constructor cannot set
        /// a fractional slope.
        /// </summary>
        public ITEData(bool inUse, SmartFanMode inMode, SmartFanDefault inType, int inTemp, int inPWM, int inSlope, int inDeltaT) :
            base(inUse, inMode, inType)
        {
            this.Temp = inTemp;
            this.PWM = inPWM;
            this.Slope = inSlope;
            this.DeltaT = inDeltaT;
        }
        public string returnData()
        {
          // The four values joined into one string with "+" separators.
          string data="TEMP : " + Temp.ToString() + "+PWN : " + PWM.ToString() + "+Slop : " + Slope.ToString() + "+DelatT : " + DeltaT.ToString();
          return data;
        }

        public override void Copy(object Source)
        {
            base.Copy(Source);
            // The cast throws InvalidCastException for any other SmartFanData type.
            ITEData source = (ITEData)Source;
            this.Temp = source.Temp;
            this.PWM = source.PWM;
            this.Slope = source.Slope;
            this.DeltaT = source.DeltaT;
        }

        public override bool Equals(object obj)
        {
            if (!(obj as ITEData == this))
                return false;

            return true;
        }

        public static bool operator !=(ITEData r1, ITEData r2)
        {

            if (!(r1 == r2))
                return true;
            return false;
        }

        public static bool operator ==(ITEData r1, ITEData r2)
        {
            // If either side is null, the result is true only when both are null, and the field
            // reads below are skipped.
            if (ReferenceEquals(r1, null) || ReferenceEquals(r2, null))
                return ReferenceEquals(r1, r2);
            // For example, slopes 5.0 and 5.4 compare equal, while 5.0 and 5.5 do not.
            if (r1.Mode != r2.Mode || r1.Type != r2.Type || r1.Temp != r2.Temp || r1.PWM != r2.PWM || !(Math.Abs(r1.Slope - r2.Slope) < 0.5) || r1.DeltaT != r2.DeltaT)
                return false;
            return true;
        }
    }
}
