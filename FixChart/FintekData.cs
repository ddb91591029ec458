/*
 * Holds the settings for a two-point fan curve: a high and a low temperature, each with a PWM
 * value, on top of the shared SmartFanData fields. Copy overwrites these fields from another
 * instance after base.Copy runs. Equals, != and == all lead to one field-by-field check.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace FixChart
{
    public class FintekData : SmartFanData
    {
        /// <summary>
        /// These defaults apply only with the parameterless constructor; the other constructor
        /// overwrites all four.
        /// </summary>
        public int HTemp = 63;
        public int LTemp = 43;
        public int HPwm = 200;
        public int LPwm = 58;

        public FintekData() : base() { }
        public FintekData(bool inUse, SmartFanMode inMode, SmartFanDefault inType, int inHTemp, int inLTemp, int inHPwm, int inLPwm) :
            base(inUse, inMode, inType)
        {
            HTemp = inHTemp;
            LTemp = inLTemp;
            HPwm = inHPwm;
            LPwm = inLPwm;
        }
        public override void Copy(object Source)
        {
            base.Copy(Source);
            // The cast throws InvalidCastException when Source is another SmartFanData type, so
            // Data setters must pass a FintekData.
            FintekData source = (FintekData)Source;
            this.HTemp = source.HTemp;
            this.LTemp = source.LTemp;
            this.HPwm = source.HPwm;
            this.LPwm = source.LPwm;
        }

        /// <summary>
        /// Goes through operator ==; null or another type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj as FintekData == this)) 
                return false;
            return true;
        }

        public static bool operator !=(FintekData r1, FintekData r2)
        {

            // Written as the negation of == so the two operators can never disagree.
            if (!(r1 == r2))
                return true;
            return false;
        }

        public static bool operator ==(FintekData r1, FintekData r2)
        {
            // If either side is null, the result is true only when both are null; this also stops
            // the field reads below from dereferencing null.
            if (ReferenceEquals(r1, null) || ReferenceEquals(r2, null))
                return ReferenceEquals(r1, r2);
            // Only Mode, Type and the four curve numbers take part in the comparison.
            if (r1.Mode != r2.Mode || r1.Type != r2.Type || r1.HTemp != r2.HTemp || r1.LTemp != r2.LTemp || r1.HPwm!=r2.HPwm || r1.LPwm!=r2.LPwm)
                return false;
            return true;
        }
    }
}
