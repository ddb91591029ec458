/*
 * Keeps a table of objects keyed by int and writes it to, or fills it from, an XML file through
 * SerializableDictionary. Save and Load return false for an empty path or a file that cannot be
 * opened, and otherwise hand an XML writer or reader to the dictionary. Load only fills keys added
 * beforehand, because reading looks up each key's current value to choose its type.
 */
using System;
using System.IO;
using System.Xml;

namespace StrTable
{
	public class SaveControl
	{
		public SerializableDictionary<int, object> SaveDataList = new SerializableDictionary<int, object>();

		public object this[int strid]
		{
			get
			{
				// Throws KeyNotFoundException for an id that was never added or loaded.
				return SaveDataList[strid];
			}
		}

		public void Add(int StrID, object data)
		{
			SaveDataList.Add(StrID, data);
		}

		public bool Save(string file)
		{
			if (file == "")
				return false;

			FileStream check;

			try
			{
				// FileMode.Create empties an existing file here, before any XML is written.
				check = new FileStream(file, FileMode.Create);
				check.Close();
			}
			catch (Exception)
			{
				return false;
			}

			XmlWriterSettings settings = new XmlWriterSettings();

			// Auto lets the writer accept the bare scope element that WriteXml starts with,
			// without a declared document level.
			settings.ConformanceLevel = System.Xml.ConformanceLevel.Auto;

			XmlWriter writer = XmlWriter.Create(file, settings);

			try
			{
				SaveDataList.WriteXml(writer);
			}
			catch (Exception)
			{
				if (check != null)
					check.Close();

				writer.Close();

				return false;
			}

			writer.Close();

			return true;
		}

		public bool Load(string file)
		{
			if (file == "")
				return false;

			FileStream check;

			try
			{
				check = new FileStream(file, FileMode.Open);
				check.Close();
			}
			catch (Exception)
			{
				return false;
			}

			XmlReader reader = XmlReader.Create(file);

			try
			{
				// A saved key that is not already in SaveDataList makes this throw, so Load
				// returns false.
				SaveDataList.ReadXml(reader);
			}
			catch (Exception)
			{
				if (check != null)
					check.Close();

				reader.Close();

				return false;
			}

			reader.Close();

			return true;
		}
	}

	public struct Save
	{
		/// <summary>
		/// One shared instance for the whole process.
		/// </summary>
		public static SaveControl SaveMan = new SaveControl();
	}
}
