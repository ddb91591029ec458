/*
 * Declares three enumerations: supported chip vendors, default presets from Disable through Custom
 * and Current, and fan control modes; the explicit values fix each member's underlying integer.
 */
namespace FixChart
{
    public enum SmartFanChip
    {
        ITE = 1,
        Winbond = 2,
        Fintek = 3,
        Nuvoton = 4
    }

    public enum SmartFanDefault
    {
        Disable     = 0,
        Conservative = 1,
        Performance = 2,
        Aggressive  = 3,
        Custom      = 4,
        Current     = 5
    }

    public enum SmartFanMode
    {
        Disable     = 0,
        PWM         = 1,
        AutomaticMode = 2
    }
}
