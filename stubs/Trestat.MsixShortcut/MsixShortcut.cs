/*
 * Stand-in for Trestat.MsixShortcut: the shell items that make a shortcut point at a packaged app,
 * as SquirrelMigrator builds them. ApplicationsItemId is the root item of the Applications folder
 * (class 0x1F, then the folder's CLSID). MsixTargetWriter writes the app item: class byte 0x00, a
 * zero byte, a ushort size of what follows, the signature "APPS", then each property store (a
 * ushort size, then serialized property storages in the published [MS-PROPSTORE] form: storage
 * size, "1SPS", format GUID, integer-named values as VT_UI4 or VT_LPWSTR, a zero-size end), a zero
 * ushort, and what the trailer callback writes. Sections with the same store number share a store.
 * The app item's outer layout is not published; this is this stand-in's own reading of it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Trestat.MsixShortcut
{
    public static class ItemIdWriter
    {
        private static readonly Guid ApplicationsFolder = new Guid("4234D49B-0245-4DF3-B780-3893943456E1");

        /// <summary>The Applications folder's root item, without the item's two-byte size.</summary>
        public static IReadOnlyList<byte> ApplicationsItemId { get; } = Build();

        private static byte[] Build()
        {
            var bytes = new byte[18];
            bytes[0] = 0x1F;
            ApplicationsFolder.ToByteArray().CopyTo(bytes, 2);
            return bytes;
        }
    }

    /// <summary>Format IDs of the property sets the app item carries (from the Windows property keys).</summary>
    public static class KnownSectionGuids
    {
        /// <summary>System.AppUserModel: 5 is the app user model ID, 17 the package family name.</summary>
        public static readonly Guid Package = new Guid("9F4C2855-9F79-4B39-A8D0-E1D42DE1D5F3");

        /// <summary>System.Tile: 11 is the long display name.</summary>
        public static readonly Guid Assets = new Guid("86D40B4D-9069-443C-819A-2A54090DCCEC");

        /// <summary>The summary set: 10 is System.ItemNameDisplay.</summary>
        public static readonly Guid Taskbar = new Guid("B725F130-47EF-101A-A5F1-02608C9EEBAC");
    }

    public sealed class MsixTargetWriter
    {
        private readonly Stream _stream;

        public MsixTargetWriter(Stream stream)
        {
            _stream = stream ?? throw new ArgumentNullException(nameof(stream));
        }

        public void Apps(Action<AppSectionWriter> sections, Action<AppTrailerWriter> trailer)
        {
            var sectionWriter = new AppSectionWriter();
            sections?.Invoke(sectionWriter);
            var trailerWriter = new AppTrailerWriter();
            trailer?.Invoke(trailerWriter);

            var body = new MemoryStream();
            var writer = new BinaryWriter(body);
            writer.Write(Encoding.ASCII.GetBytes("APPS"));
            foreach (var store in sectionWriter.Stores.Values)
            {
                store.Write(0u); // end of the store's storages
                var bytes = ((MemoryStream)store.BaseStream).ToArray();
                writer.Write(checked((ushort)bytes.Length));
                writer.Write(bytes);
            }
            writer.Write((ushort)0);
            writer.Write(trailerWriter.Bytes.ToArray());
            writer.Flush();

            var output = new BinaryWriter(_stream, Encoding.UTF8, leaveOpen: true);
            output.Write((byte)0x00);
            output.Write((byte)0x00);
            output.Write(checked((ushort)body.Length));
            output.Write(body.ToArray());
            output.Flush();
        }
    }

    public sealed class AppSectionWriter
    {
        internal SortedDictionary<int, BinaryWriter> Stores { get; } = new SortedDictionary<int, BinaryWriter>();

        /// <summary>Writes one property storage of the given format into the numbered store.</summary>
        public void Section(int store, Guid formatId, Action<AppSectionEntryWriter> entries)
        {
            var entryWriter = new AppSectionEntryWriter();
            entries?.Invoke(entryWriter);
            var values = entryWriter.Values.ToArray();

            if (!Stores.TryGetValue(store, out var writer))
            {
                Stores[store] = writer = new BinaryWriter(new MemoryStream());
            }
            writer.Write((uint)(4 + 4 + 16 + values.Length + 4));
            writer.Write(0x53505331u); // "1SPS"
            writer.Write(formatId.ToByteArray());
            writer.Write(values);
            writer.Write(0u);
        }
    }

    public sealed class AppSectionEntryWriter
    {
        private const ushort VT_UI4 = 0x13;
        private const ushort VT_LPWSTR = 0x1F;

        internal MemoryStream Values { get; } = new MemoryStream();

        public void U32(uint id, uint value) => Entry(id, 0, VT_UI4, BitConverter.GetBytes(value));

        /// <summary>A string value: its length in characters with the terminator, the UTF-16 text, padding to four bytes.</summary>
        public void Text(uint id, string value, byte reserved = 0)
        {
            var text = Encoding.Unicode.GetBytes((value ?? string.Empty) + "\0");
            var payload = new byte[4 + (text.Length + 3) / 4 * 4];
            BitConverter.GetBytes((uint)(text.Length / 2)).CopyTo(payload, 0);
            text.CopyTo(payload, 4);
            Entry(id, reserved, VT_LPWSTR, payload);
        }

        private void Entry(uint id, byte reserved, ushort type, byte[] payload)
        {
            var writer = new BinaryWriter(Values, Encoding.UTF8, leaveOpen: true);
            writer.Write((uint)(4 + 4 + 1 + 2 + 2 + payload.Length));
            writer.Write(id);
            writer.Write(reserved);
            writer.Write(type);
            writer.Write((ushort)0);
            writer.Write(payload);
            writer.Flush();
        }
    }

    /// <summary>Receives the bytes that follow the app item's property stores.</summary>
    public sealed class AppTrailerWriter
    {
        internal MemoryStream Bytes { get; } = new MemoryStream();
    }
}
