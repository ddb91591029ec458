/*
 * Holds the Nuvoton-specific smart fan settings on top of the SmartFanData base: seven integer
 * settings with initial values, a constructor that sets them along with the base's in-use flag,
 * mode and type, a Copy that copies base state and then these fields, and value equality. Equals
 * and != both go through operator ==, so that operator alone decides which fields count for
 * equality.
 */
namespace FixChart
{
    public class NuvotonData : SmartFanData
    {
        public int Tolerance = 3;
        public int TargetTemp = 37;
        public int StepUp = 10;
        public int StepDown = 10;
        public int StopValue = 77;
        public int StartUp = 102;
        public int StopTime = 60;

        /// <summary>
        /// Leaves all seven settings at their field initializers, and the base is built by its own
        /// parameterless constructor.
        /// </summary>
        public NuvotonData()
        { }

        public NuvotonData(bool inUse, SmartFanMode inMode, SmartFanDefault inType,
            int inTolerance, int inTargetTemp, int inStepUp, int inStepDown,
            int inStopValue, int inStartUp, int inStopTime)
            : base(inUse, inMode, inType)
        {
            this.Tolerance = inTolerance;

            this.TargetTemp = inTargetTemp;

            this.StepUp = inStepUp;

            this.StepDown = inStepDown;

            this.StopValue = inStopValue;

            this.StartUp = inStartUp;

            this.StopTime = inStopTime;
        }

        public override void Copy(object Source)
        {
            base.Copy(Source);

            // The cast throws when Source is not a NuvotonData, but only after base.Copy has
            // already run.
            NuvotonData T = (NuvotonData)Source;

            this.Tolerance      = T.Tolerance;

            this.TargetTemp     = T.TargetTemp;

            this.StepUp         = T.StepUp;

            this.StepDown       = T.StepDown;

            this.StopValue      = T.StopValue;

            this.StartUp        = T.StartUp;

            this.StopTime       = T.StopTime;
        }

        public override bool Equals(object obj)
        {
            // Null or another type gives false; because == is overloaded, this compares field
            // values, not references.
            if (obj as NuvotonData == this)
                return true;
            return false;
        }

        public static bool operator !=(NuvotonData r1, NuvotonData r2)
        {
            // Defined as the negation of ==, so the two operators never disagree, including for
            // null operands.
            return !(r1 == r2);
        }

        /// <summary>
        /// Compares Mode, Type and the seven settings but not the base in-use flag; null equals
        /// only null.
        /// </summary>
        public static bool operator ==(NuvotonData r1, NuvotonData r2)
        {
            // If either side is null, the result is true only when both are null, which also keeps
            // the field reads below from dereferencing null.
            if (ReferenceEquals(r1, null) || ReferenceEquals(r2, null))
                return ReferenceEquals(r1, r2);
            if ((r1.Mode != r2.Mode)       ||
                (r1.Type != r2.Type)       ||
                (r1.Tolerance != r2.Tolerance) ||
                (r1.TargetTemp != r2.TargetTemp) ||
                (r1.StepUp != r2.StepUp)     ||
                (r1.StepDown != r2.StepDown)   ||
                (r1.StopValue != r2.StopValue)  ||
                (r1.StartUp != r2.StartUp)    ||
				(r1.StopTime != r2.StopTime))
                return false;
            return true;
        }
    }
}
