/*
 * Stand-in for securifybv.ShellLink's Shortcut (ShellLink), after the published Shell Link (.LNK)
 * format [MS-SHLLINK]. FromByteArray reads the header and the target's item ID list (all the
 * migrator inspects); GetBytes writes the header, the item ID list, the icon location and the icon
 * environment block, setting the presence flags from what the shortcut holds.
 */
using System;
using System.IO;
using System.Text;
using ShellLink.Flags;
using ShellLink.Structures;

namespace ShellLink
{
    public class Shortcut
    {
        private const int HeaderSize = 0x4C;
        private static readonly Guid LinkClsid = new Guid("00021401-0000-0000-C000-000000000046");

        public LinkFlags LinkFlags { get; set; }

        public int IconIndex { get; set; }

        public LinkTargetIDList LinkTargetIDList { get; set; }

        public StringData StringData { get; set; }

        public ExtraData ExtraData { get; set; }

        public static Shortcut FromByteArray(byte[] bytes)
        {
            if (bytes == null || bytes.Length < HeaderSize || BitConverter.ToUInt32(bytes, 0) != HeaderSize
                || new Guid(bytes.AsSpan(4, 16)) != LinkClsid)
            {
                throw new ArgumentException("The data is not a shell link.", nameof(bytes));
            }

            // Only the flags and icon index are taken from the header, and StringData and
            // ExtraData stay null even when the flags say they are present; the library's reader
            // fills them in.
            var shortcut = new Shortcut
            {
                LinkFlags = (LinkFlags)BitConverter.ToUInt32(bytes, 20),
                IconIndex = BitConverter.ToInt32(bytes, 56),
            };

            if (shortcut.LinkFlags.HasFlag(LinkFlags.HasLinkTargetIDList))
            {
                var list = new LinkTargetIDList();
                var end = HeaderSize + 2 + BitConverter.ToUInt16(bytes, HeaderSize);
                if (end > bytes.Length) throw new ArgumentException("The item ID list runs past the end of the data.", nameof(bytes));
                var position = HeaderSize + 2;
                while (position + 2 <= end)
                {
                    var size = BitConverter.ToUInt16(bytes, position);
                    if (size == 0) break;
                    if (size < 2 || position + size > end) throw new ArgumentException("An item ID runs past the end of its list.", nameof(bytes));
                    list.ItemIDList.Add(new ItemID(bytes.AsSpan(position + 2, size - 2).ToArray()));
                    position += size;
                }
                shortcut.LinkTargetIDList = list;
            }

            return shortcut;
        }

        public byte[] GetBytes()
        {
            var iconLocation = StringData?.IconLocation;
            var unicode = StringData?.IsUnicode ?? LinkFlags.HasFlag(LinkFlags.IsUnicode);
            // Name, relative path, working directory, arguments and link info flags are cleared
            // because this stub never writes those structures, whereas the library's GetBytes
            // writes whichever the shortcut holds.
            var flags = LinkFlags & ~(LinkFlags.HasLinkTargetIDList | LinkFlags.HasLinkInfo | LinkFlags.HasName | LinkFlags.HasRelativePath
                | LinkFlags.HasWorkingDir | LinkFlags.HasArguments | LinkFlags.HasIconLocation | LinkFlags.IsUnicode | LinkFlags.HasExpIcon);
            if (LinkTargetIDList != null) flags |= LinkFlags.HasLinkTargetIDList;
            if (iconLocation != null) flags |= LinkFlags.HasIconLocation;
            if (unicode) flags |= LinkFlags.IsUnicode;
            if (ExtraData?.IconEnvironmentDataBlock != null) flags |= LinkFlags.HasExpIcon;

            using var stream = new MemoryStream();
            using var writer = new BinaryWriter(stream);
            writer.Write((uint)HeaderSize);
            writer.Write(LinkClsid.ToByteArray());
            writer.Write((uint)flags);
            // Attributes, times, size, show command and hot key are written as fixed values here,
            // whereas the library's Shortcut keeps them as properties and writes what they hold.
            writer.Write(0u);              // file attributes
            writer.Write(new byte[24]);    // creation, access and write times
            writer.Write(0u);              // file size
            writer.Write(IconIndex);
            writer.Write(1u);              // SW_SHOWNORMAL
            writer.Write(new byte[12]);    // hot key and reserved fields

            if (LinkTargetIDList != null)
            {
                var size = 2;
                foreach (var item in LinkTargetIDList.ItemIDList) size += item.Data.Length + 2;
                writer.Write(checked((ushort)size));
                foreach (var item in LinkTargetIDList.ItemIDList)
                {
                    writer.Write((ushort)(item.Data.Length + 2));
                    writer.Write(item.Data);
                }
                writer.Write((ushort)0);
            }

            if (iconLocation != null)
            {
                writer.Write(checked((ushort)iconLocation.Length));
                writer.Write((unicode ? Encoding.Unicode : Encoding.Latin1).GetBytes(iconLocation));
            }

            if (ExtraData?.IconEnvironmentDataBlock is IconEnvironmentDataBlock icon)
            {
                writer.Write(0x314u);
                writer.Write(0xA0000007u);
                writer.Write(Fixed(Encoding.Latin1.GetBytes(icon.Target ?? string.Empty), 260));
                writer.Write(Fixed(Encoding.Unicode.GetBytes(icon.Target ?? string.Empty), 520));
            }
            writer.Write(0u);              // terminal block

            writer.Flush();
            return stream.ToArray();
        }

        /// <summary>A null-terminated field of the given size.</summary>
        private static byte[] Fixed(byte[] text, int size)
        {
            var field = new byte[size];
            Array.Copy(text, field, Math.Min(text.Length, size - 2));
            return field;
        }
    }
}
