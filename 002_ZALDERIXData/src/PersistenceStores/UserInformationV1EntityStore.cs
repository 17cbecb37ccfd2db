/*
 * Serializes a RoamingRoot to XML and stores it through an AES stream wrapper keyed with
 * SecretKey. Reading reverses both steps on the inherited Stream.
 */
using System.IO;
using System.Linq;

using DynamicData.Kernel;

using System.Xml.Serialization;
using ZALDERIX.Data.Settings.Roaming.V1.UserInformation;
using System.Security.Cryptography;

namespace ZALDERIX.Data.PersistenceStores
{
    public class UserInformationV1EntityStore : EntityStore<RoamingRoot>
    {
        // Placeholder: supply the store's 32-byte key.
        private static readonly byte[] SecretKey = new byte[32];

        public UserInformationV1EntityStore(string filename) : base(filename)
        {
        }
        public UserInformationV1EntityStore(Stream stream) : base(stream)
        {
        }

        /// <summary>
        /// The writer is flushed before FlushFinalBlock so that all buffered XML reaches the AES
        /// wrapper before its last block is completed; in the reverse order the tail would be lost.
        /// </summary>
        private void EncryptWrite(Stream outgoingStoreStream, RoamingRoot implModel)
        {
            var cs = Obfuscation.CreateAesObfuscator(outgoingStoreStream, SecretKey);
            var sw = new StreamWriter(cs);
            var s = new XmlSerializer(typeof(RoamingRoot));
            s.Serialize(sw, implModel);
            sw.Flush();
            cs.FlushFinalBlock();
        }

        protected override RoamingRoot ReadInternal()
        {
            var xml = System.Xml.XmlReader.Create(new StreamReader(Obfuscation.CreateAesDeobfuscator(Stream, SecretKey)));
            var s = new XmlSerializer(typeof(RoamingRoot));
            return (RoamingRoot)s.Deserialize(xml);
        }

        /// <summary>
        /// The whole payload is built in a MemoryStream first and then written to Stream in a
        /// single call, at that stream's current position.
        /// </summary>
        protected override void WriteInternal(RoamingRoot model)
        {
            using (var ms = new MemoryStream())
            {
                EncryptWrite(ms, model);
                var outgoingStoreBytes = ms.ToArray();
                this.Stream.Write(outgoingStoreBytes, 0, outgoingStoreBytes.Length);
            }
        }
    }
}
