/*
 * Chart variant that turns temperature and speed readings into the test point's grid position.
 * Data, PWMRange and TempRange return fresh defaults and discard assignments unless a subclass
 * overrides them. Setting PECI selects how temperatures are mapped and calls the SetupPECI hook.
 */
using System;

namespace FixChart
{
    public class UISmartFan : FixChart
    {
        protected short mPECI;

        //初始化值// 
        protected double mInterval = 0.03;       

        /// <summary>
        /// Each get returns a new object, so edits to the returned value are lost.
        /// </summary>
        public virtual SmartFanData Data
        {
            get { return new SmartFanData(); }
            set { }
        }

        public short PECI
        {
            get { return mPECI; }
            set
            {
                mPECI = value;
                SetupPECI();
                this.Invalidate();
            }
        }

        public virtual Range PWMRange
        {
            get { return new Range(0,100); }
            set { }
        }

        public virtual Range TempRange
        {
            get { return new Range(0,100); }
            set { }
        }

        /// <summary>
        /// Write-only. PECI 0 and 2 use the value directly as X, while PECI 1 shifts it, so 250
        /// becomes 100-(256-250)=94. Other PECI values leave X unchanged but still repaint.
        /// </summary>
        public int CurrentTemp
        {
            set
            {
                if (ScrollMode)
                    return;
                switch (PECI)
                {
                    case 0:
                        {
                            TestPoint.X = value;
                        }
                        break;
                    case 1:
                        {
                            TestPoint.X = 100 - (256 - value);
                        }
                        break;
                    case 2:
                        {
                            TestPoint.X = value;
                        }
                        break;
                }                
                this.Invalidate();
            }
        }

        /// <summary>
        /// Treats the value as a fraction of the PWM span: with the default 0..100 range, 0.5 gives
        /// Y 50, and the int cast truncates.
        /// </summary>
        public float CurrentSpeed
        {
            set
            {
                if (ScrollMode)
                    return;

                TestPoint.Y = (int)(value * PWMRange.GetRange);
                this.Invalidate();
            }
        }

        public UISmartFan()
        {
        }
        
        
        protected virtual void SetupPECI()
        { }
        protected virtual void SetupFixPoint()
        {
           //do nothing 
        }
    }
}
