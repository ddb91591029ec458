/*
 * Holds one int, default 5, which Copy takes from another instance.
 */
using System.Xml.Schema;

namespace StrTable
{
	public class SaveData
	{
		public SaveData() {}
		public SaveData(int indata)
		{
			data = indata;
		}
		public virtual void Copy(SaveData a)
		{
			data = a.data;
		}
		public int data = 5;
	}
}
