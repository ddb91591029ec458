/*
 * Shared static holders for message strings: a queue and the last one.
 */
using System.Collections.Generic;

namespace StrTable
{
	public struct ErrorMessage
	{
		public static Queue<string> Message = new Queue<string>(30);
		public static string LastMessage;
	}
}
