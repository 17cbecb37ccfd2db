/*
 * Persists a whole RoamingRoot settings object as XML written through an AES CryptoStream keyed
 * with SecretKey, on top of the caching and stream handling of CachedEntityStore. Reads decrypt
 * from the base Stream and cache the result. Writes cache the model first, then encrypt into
 * memory and copy the finished bytes to the base Stream while holding the shared Lock.
 */
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.Serialization;
using ZALDERIX.Data.Settings.Roaming.V2;

namespace ZALDERIX.Data.PersistenceStores
{
    public sealed class RoamingConfigurationV2EntityStore : CachedEntityStore<RoamingRoot>
    {
        /// <summary>
        /// The same key both encrypts and decrypts, so data can only be read back with the key it
        /// was written with.
        /// </summary>
        private static readonly byte[] SecretKey = new byte[]
        {
            000, 000, 000, 000, 000, 000, 000, 000,
            000, 000, 000, 000, 000, 000, 000, 000,
            000, 000, 000, 000, 000, 000, 000, 000,
            000, 000, 000, 000, 000, 000, 000, 000,
        };

        public RoamingConfigurationV2EntityStore(
            string filename)
            : base(
                  filename: filename)
        {
        }

        public RoamingConfigurationV2EntityStore(Stream stream) : base(stream)
        {
        }

        private void EncryptWrite(Stream outgoingStoreStream, RoamingRoot implModel)
        {
            CryptoStream encryptedEventStream = Obfuscation.CreateAesObfuscator(outgoingStoreStream, SecretKey);
            StreamWriter secureStreamWriter = new StreamWriter(encryptedEventStream);
            XmlSerializer serializer = new XmlSerializer(typeof(RoamingRoot));

            serializer.Serialize(secureStreamWriter, implModel);
            // Flushing the writer pushes buffered XML into the crypto stream, and FlushFinalBlock
            // then emits the padded last block; skipping either leaves the output truncated.
            secureStreamWriter.Flush();

            encryptedEventStream.FlushFinalBlock();
        }

        protected override RoamingRoot ReadInternal()
        {
            XmlReader reader = XmlReader.Create(new StreamReader(
                Obfuscation.CreateAesDeobfuscator(Stream, SecretKey)));

            XmlSerializer serializer = new XmlSerializer(typeof(RoamingRoot));
            RoamingRoot readInstance = (RoamingRoot)serializer.Deserialize(reader);

            CachedInstance = readInstance;

            return readInstance;
        }

        protected override void WriteInternal(RoamingRoot model)
        {
            lock (Lock)
            {
                CachedInstance = model;

                using (MemoryStream memoryStream = new MemoryStream())
                {
                    this.EncryptWrite(memoryStream, model);

                    // Buffering in memory means the base Stream receives the encrypted bytes in
                    // one Write, only after encryption has fully completed.
                    byte[] value = memoryStream.ToArray();
                    Stream.Write(value, 0, value.Length);
                }
            }
        }
    }
}
