/*
 * Defines integer string ids for hardware-monitor readings in blocks of 256: fan speeds from 0,
 * temperatures from 256 and smart-fan entries from 1024. GetString turns an id into display text.
 * Id2Group masks off the low 8 bits to find an id's block, and IsThisGroup tests that block
 * against a set of Group flags. SmartFanFanID pairs each smart-fan id with the fan-speed id of the
 * same name.
 */
using System;

namespace StrTable
{
    public struct StringTable
    {
        /// <summary>
        /// Each member is one bit, so callers can OR several into one argument for IsThisGroup.
        /// Id2Group only produces NoGroup, HmFan, HmTemperature or SmartFan, so the voltage and
        /// clock flags never match an id here.
        /// </summary>
        [Flags]
		public enum Group
		{
			NoGroup      = 0x0,
			HmFan        = 0x1,		// 0 ~ 255
			HmTemperature= 0x2,		// 256 ~ 511
			HmVoltage    = 0x4,
			OcClock      = 0x8,
			OcVoltage    = 0x10,
			DocClock     = 0x20,
			DocVoltage   = 0x40,
			SmartFan     = 0x80,	// 1024 ~ 1279
		}



		/// <summary>
		/// Each block must stay within its base plus 255. An id added past that would be masked
		/// into the next block by Id2Group and report the wrong group.
		/// </summary>
		public struct StrID
		{
			/// <summary>
			/// Fan block base; fan-speed ids are this base plus offsets 1 to 23.
			/// </summary>
			public const int SIOFan = 0;
			public const int CPUFanSpeed = SIOFan + 1;
			public const int SystemFanSpeed = SIOFan + 2;
			public const int CaseFanSpeed = SIOFan + 3;
			public const int AUXFanSpeed = SIOFan + 4;
			public const int PowerFanSpeed = SIOFan + 5;
			public const int CPUFanSpeed1 = SIOFan + 6;
			public const int CPUFanSpeed2 = SIOFan + 7;
			public const int CPUFanSpeed3 = SIOFan + 8;
			public const int CPUFanSpeed4 = SIOFan + 9;
			public const int CPUFanSpeed5 = SIOFan + 10;
			public const int SystemFanSpeed1 = SIOFan + 11;
			public const int SystemFanSpeed2 = SIOFan + 12;
			public const int SystemFanSpeed3 = SIOFan + 13;
			public const int SystemFanSpeed4 = SIOFan + 14;
			public const int SystemFanSpeed5 = SIOFan + 15;
			public const int CPUFan1SmartFanControlSpeed = SIOFan + 16;
			public const int CPUFan2SmartFanControlSpeed = SIOFan + 17;
			public const int CPUFan3SmartFanControlSpeed = SIOFan + 18;
			public const int CPUFan4SmartFanControlSpeed = SIOFan + 19;
			public const int SystemFan1SmartFanControlSpeed = SIOFan + 20;
			public const int SystemFan2SmartFanControlSpeed = SIOFan + 21;
			public const int SystemFan3SmartFanControlSpeed = SIOFan + 22;
			public const int SystemFan4SmartFanControlSpeed = SIOFan + 23;



			/// <summary>
			/// Temperature block base; entries use offsets 1 to 7, so CPUTemp is 257.
			/// </summary>
			public const int SIOTemp = 256;
			public const int CPUTemp = SIOTemp + 1;
			public const int SystemTemp = SIOTemp + 2;
			public const int AUXTemp = SIOTemp + 3;
			public const int NBTemp = SIOTemp + 4;
			public const int PowerTemp = SIOTemp + 5;
			public const int CPUTcontrol = SIOTemp + 6;
            public const int SoCTemperature = SIOTemp + 7;



			/// <summary>
			/// Smart-fan block base; offsets 1 to 13 are smart fans and 14 to 21 control entries,
			/// e.g. CPUFan1SmartFanControl is 1038.
			/// </summary>
			public const int SmartFan = 1024;
			public const int CPUSmartFan = SmartFan + 1;
			public const int SystemSmartFan = SmartFan + 2;
			public const int PowerSmartFan = SmartFan + 3;
			public const int CPUSmartFan1 = SmartFan + 4;
			public const int CPUSmartFan2 = SmartFan + 5;
			public const int CPUSmartFan3 = SmartFan + 6;
			public const int CPUSmartFan4 = SmartFan + 7;
			public const int CPUSmartFan5 = SmartFan + 8;
			public const int SystemSmartFan1 = SmartFan + 9;
			public const int SystemSmartFan2 = SmartFan + 10;
			public const int SystemSmartFan3 = SmartFan + 11;
			public const int SystemSmartFan4 = SmartFan + 12;
			public const int SystemSmartFan5 = SmartFan + 13;

			/// <summary>
			/// SmartFanFanID pairs these with the matching SmartFanControlSpeed ids, e.g. 1038 maps
			/// to 16.
			/// </summary>
			public const int CPUFan1SmartFanControl = SmartFan + 14;
			public const int CPUFan2SmartFanControl = SmartFan + 15;
			public const int CPUFan3SmartFanControl = SmartFan + 16;
			public const int CPUFan4SmartFanControl = SmartFan + 17;
			public const int SystemFan1SmartFanControl = SmartFan + 18;
			public const int SystemFan2SmartFanControl = SmartFan + 19;
			public const int SystemFan3SmartFanControl = SmartFan + 20;
			public const int SystemFan4SmartFanControl = SmartFan + 21;
		}

        public const int SearchCount = 10;

		/// <summary>
		/// Clears the low 8 bits and leaves the block base: 257 &amp; 0xFFFFFF00 is 256. Because it
		/// is uint, id &amp; StrIDMask in Id2Group is a long.
		/// </summary>
		public const uint StrIDMask = 0xFFFFFF00;

		public const int Error = 0;

		/// <summary>
		/// Returns fixed English text for each named id. The result is never null.
		/// </summary>
		public static string GetString(int id)
		{
			switch (id)
			{
				case StrID.CPUFanSpeed: return "CPU Fan Speed";
				case StrID.SystemFanSpeed: return "System Fan Speed";
				case StrID.CaseFanSpeed: return "Case Fan Speed";
				case StrID.AUXFanSpeed: return "AUX Fan Speed";
				case StrID.PowerFanSpeed: return "Power Fan Speed";
				case StrID.CPUFanSpeed1: return "CPU Fan Speed 1";
				case StrID.CPUFanSpeed2: return "CPU Fan Speed 2";
				case StrID.CPUFanSpeed3: return "CPU Fan Speed 3";
				case StrID.CPUFanSpeed4: return "CPU Fan Speed 4";
				case StrID.CPUFanSpeed5: return "CPU Fan Speed 5";
				case StrID.SystemFanSpeed1: return "System Fan Speed 1";
				case StrID.SystemFanSpeed2: return "System Fan Speed 2";
				case StrID.SystemFanSpeed3: return "System Fan Speed 3";
				case StrID.SystemFanSpeed4: return "System Fan Speed 4";
				case StrID.SystemFanSpeed5: return "System Fan Speed 5";
				case StrID.CPUFan1SmartFanControlSpeed: return "CPU Fan 1 Smart Fan Control Speed";
				case StrID.CPUFan2SmartFanControlSpeed: return "CPU Fan 2 Smart Fan Control Speed";
				case StrID.CPUFan3SmartFanControlSpeed: return "CPU Fan 3 Smart Fan Control Speed";
				case StrID.CPUFan4SmartFanControlSpeed: return "CPU Fan 4 Smart Fan Control Speed";
				case StrID.SystemFan1SmartFanControlSpeed: return "System Fan 1 Smart Fan Control Speed";
				case StrID.SystemFan2SmartFanControlSpeed: return "System Fan 2 Smart Fan Control Speed";
				case StrID.SystemFan3SmartFanControlSpeed: return "System Fan 3 Smart Fan Control Speed";
				case StrID.SystemFan4SmartFanControlSpeed: return "System Fan 4 Smart Fan Control Speed";

				case StrID.CPUTemp: return "CPU Temperature";
				case StrID.SystemTemp: return "System Temperature";
				case StrID.AUXTemp: return "AUX Temperature";
				case StrID.NBTemp: return "NB Temperature";
				case StrID.PowerTemp: return "Power Temperature";
				case StrID.CPUTcontrol: return "CPU Tcontrol";
                case StrID.SoCTemperature: return "SoC Temperature";

				case StrID.CPUSmartFan: return "CPU Smart Fan";
				case StrID.SystemSmartFan: return "System Smart Fan";
				case StrID.PowerSmartFan: return "Power Smart Fan";
				case StrID.CPUSmartFan1: return "CPU Smart Fan 1";
				case StrID.CPUSmartFan2: return "CPU Smart Fan 2";
				case StrID.CPUSmartFan3: return "CPU Smart Fan 3";
				case StrID.CPUSmartFan4: return "CPU Smart Fan 4";
				case StrID.CPUSmartFan5: return "CPU Smart Fan 5";
				case StrID.SystemSmartFan1: return "System Smart Fan 1";
				case StrID.SystemSmartFan2: return "System Smart Fan 2";
				case StrID.SystemSmartFan3: return "System Smart Fan 3";
				case StrID.SystemSmartFan4: return "System Smart Fan 4";
				case StrID.SystemSmartFan5: return "System Smart Fan 5";

				case StrID.CPUFan1SmartFanControl: return "CPU Fan 1 Smart Fan Control";
				case StrID.CPUFan2SmartFanControl: return "CPU Fan 2 Smart Fan Control";
				case StrID.CPUFan3SmartFanControl: return "CPU Fan 3 Smart Fan Control";
				case StrID.CPUFan4SmartFanControl: return "CPU Fan 4 Smart Fan Control";
				case StrID.SystemFan1SmartFanControl: return "System Fan 1 Smart Fan Control";
				case StrID.SystemFan2SmartFanControl: return "System Fan 2 Smart Fan Control";
				case StrID.SystemFan3SmartFanControl: return "System Fan 3 Smart Fan Control";
				case StrID.SystemFan4SmartFanControl: return "System Fan 4 Smart Fan Control";
				// Also reached by the block bases SIOFan, SIOTemp and SmartFan, which have no case
				// above.
				default:	return "Unknow WTF StrID";
			}
		}

		/// <summary>
		/// Worked cases: 23 masks to 0, giving HmFan; 1045 masks to 1024, giving SmartFan; 600
		/// masks to 512, which matches no base, giving NoGroup.
		/// </summary>
		public static Group Id2Group(int id)
		{
			// int & uint widens both to long, so a negative id keeps the upper mask bits (-1 gives
			// 0xFFFFFF00) and falls to NoGroup.
			switch (id & StrIDMask)
			{
				case StrID.SIOFan:				return Group.HmFan;
				case StrID.SIOTemp:				return Group.HmTemperature;
				case StrID.SmartFan:			return Group.SmartFan;
				default:						return Group.NoGroup;
			}
		}

		/// <summary>
		/// True when the id's block flag is among the bits of group; e.g. id 257 with HmFan |
		/// HmTemperature gives 0x3 &amp; 0x2 = 2, so true.
		/// </summary>
		public static bool IsThisGroup(int id, Group group)
		{
			// An id outside every block yields NoGroup (0), so the AND is 0 and the result is
			// false for any group, NoGroup included.
			if ((group & Id2Group(id)) > 0)
				return true;

			return false;
		}

        public static int SmartFanTempID(int SFStrID)
        {
            return 0;
        }

		/// <summary>
		/// Returns Error for an ID that is not mapped. Error is 0, as is SIOFan, so callers cannot
		/// tell "none" from the fan base.
		/// </summary>
		public static int SmartFanFanID(int SFStrID)
		{
			// Example: CPUSmartFan1 (1028) gives CPUFanSpeed1 (6). Every result here lies in the
			// fan block, so Id2Group reports HmFan for it.
			switch (SFStrID)
			{
				case StrID.CPUSmartFan: return StrID.CPUFanSpeed;
				case StrID.SystemSmartFan: return StrID.SystemFanSpeed;
				case StrID.PowerSmartFan: return StrID.PowerFanSpeed;
				case StrID.CPUSmartFan1: return StrID.CPUFanSpeed1;
				case StrID.CPUSmartFan2: return StrID.CPUFanSpeed2;
				case StrID.CPUSmartFan3: return StrID.CPUFanSpeed3;
				case StrID.CPUSmartFan4: return StrID.CPUFanSpeed4;
				case StrID.CPUSmartFan5: return StrID.CPUFanSpeed5;
				case StrID.SystemSmartFan1: return StrID.SystemFanSpeed1;
				case StrID.SystemSmartFan2: return StrID.SystemFanSpeed2;
				case StrID.SystemSmartFan3: return StrID.SystemFanSpeed3;
				case StrID.SystemSmartFan4: return StrID.SystemFanSpeed4;
				case StrID.SystemSmartFan5: return StrID.SystemFanSpeed5;

				case StrID.CPUFan1SmartFanControl: return StrID.CPUFan1SmartFanControlSpeed;
				case StrID.CPUFan2SmartFanControl: return StrID.CPUFan2SmartFanControlSpeed;
				case StrID.CPUFan3SmartFanControl: return StrID.CPUFan3SmartFanControlSpeed;
				case StrID.CPUFan4SmartFanControl: return StrID.CPUFan4SmartFanControlSpeed;
				case StrID.SystemFan1SmartFanControl: return StrID.SystemFan1SmartFanControlSpeed;
				case StrID.SystemFan2SmartFanControl: return StrID.SystemFan2SmartFanControlSpeed;
				case StrID.SystemFan3SmartFanControl: return StrID.SystemFan3SmartFanControlSpeed;
				case StrID.SystemFan4SmartFanControl: return StrID.SystemFan4SmartFanControlSpeed;
				default: return Error;
			}
		}
    }
}
