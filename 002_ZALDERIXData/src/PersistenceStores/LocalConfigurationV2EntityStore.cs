/*
 * Reads and writes the V2 local settings root as plain XML and, through CachedEntityStore, keeps
 * the last written model as the cached instance.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using ZALDERIX.Data.Settings.Local.V2;

namespace ZALDERIX.Data.PersistenceStores
{
	/// <summary>
	/// Implements an EntityStore for LocalConfiguration Version 2 (the final version of XML-file settings).
	/// </summary>
	public sealed class LocalConfigurationV2EntityStore : CachedEntityStore<LocalRoot>
	{
		public LocalConfigurationV2EntityStore(string filename) : base(filename) { }

		protected override void WriteInternal(LocalRoot model)
		{
			// Holding the shared Lock keeps this update and serialization from interleaving with
			// the locked parts of GetInstance and InvalidateCache; GetInstance then returns this
			// model without rereading the file.
			lock (Lock)
			{
				CachedInstance = model;

				XmlSerializer serializer = new XmlSerializer(typeof(LocalRoot));
				serializer.Serialize(DefaultWriter, model);
				DefaultWriter.Flush();
			}
		}

		protected override LocalRoot ReadInternal()
		{
			XmlReader xmlReader = XmlReader.Create(DefaultReader);
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(LocalRoot));
			return (LocalRoot)xmlSerializer.Deserialize(xmlReader);
		}
	}
}
