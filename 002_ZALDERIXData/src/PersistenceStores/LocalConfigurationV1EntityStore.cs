/*
 * Reads and writes the V1 local settings root as plain XML through the base store's DefaultReader
 * and DefaultWriter, with no caching.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using ZALDERIX.Data.Settings.Local.V1;

namespace ZALDERIX.Data.PersistenceStores
{
	/// <summary>
	/// Implements an EntityStore for LocalConfiguration Version 1 (the original, single-file version).
	/// </summary>
	public sealed class LocalConfigurationV1EntityStore : EntityStore<LocalRoot>
	{
		public LocalConfigurationV1EntityStore(string filename) : base(filename) { }

		protected override void WriteInternal(LocalRoot model)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(LocalRoot));
			serializer.Serialize(DefaultWriter, model);
			// Flushing pushes the serialized text out of the writer so it reaches the underlying
			// store before the method returns.
			DefaultWriter.Flush();
		}

		protected override LocalRoot ReadInternal()
		{
			XmlReader xmlReader = XmlReader.Create(DefaultReader);
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(LocalRoot));
			return (LocalRoot)xmlSerializer.Deserialize(xmlReader);
		}
	}
}
