/*
 * Dictionary that writes itself as XML, as a scope element with one item per entry and key and
 * value elements inside each item, and reads that layout back. Keys use XmlSerializer on TKey.
 * Values use the runtime type of the value already stored, so reading needs every key present in
 * advance, and each value read replaces the stored one.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
namespace StrTable
{
	[XmlRoot("dictionary")]
	public class SerializableDictionary<TKey, TValue>
		: Dictionary<TKey, TValue>, IXmlSerializable
	{
		public XmlSchema GetSchema()
		{
			return (null);
		}

		public void ReadXml(XmlReader reader)
		{
			// An empty wrapping element has no scope inside, so after stepping past it there is
			// nothing to read.
			bool wasEmpty = reader.IsEmptyElement;
			reader.Read();

			if (wasEmpty)
				return;

			reader.ReadStartElement("scope");
			while (reader.NodeType != XmlNodeType.EndElement)
			{
				reader.ReadStartElement("item");

				XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
				reader.ReadStartElement("key");
				TKey key = (TKey)keySerializer.Deserialize(reader);
				reader.ReadEndElement();

				// Throws KeyNotFoundException for a key not already stored.
				XmlSerializer valueSerializer = new XmlSerializer(this[key].GetType());

				reader.ReadStartElement("value");
				TValue value = (TValue)valueSerializer.Deserialize(reader);

				reader.ReadEndElement();

				// The key is already present, so Add throws and the catch swaps in the new value.
				try
				{
					this.Add(key, value);
				}
				catch
				{
					this.Remove(key);
					this.Add(key, value);
				}

				reader.ReadEndElement();
				// Skips whitespace so the loop test sees the next item or the closing scope.
				reader.MoveToContent();
			}
			reader.ReadEndElement();

		}


		public void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("scope");
			foreach (TKey key in Keys)
			{
				writer.WriteStartElement("item");

				XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));

				writer.WriteStartElement("key");
				keySerializer.Serialize(writer, key);
				writer.WriteEndElement();

				// The runtime type is used so a value of a derived type is written with its own
				// fields.
				XmlSerializer valueSerializer = new XmlSerializer(this[key].GetType());
				
				
				writer.WriteStartElement("value");
				TValue value = this[key];
				valueSerializer.Serialize(writer, value);
				writer.WriteEndElement();

				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}


	}
}
