/*
 * Stand-in for securifybv.ShellLink's flags and structures (ShellLink.Flags, ShellLink.Structures),
 * after the published Shell Link (.LNK) format [MS-SHLLINK]: the link flags, the target's item ID
 * list, the string data (icon location) and the icon environment extra data block.
 * LinkTargetIDList.Path reads a file-system path from the item IDs: the My Computer root, a drive
 * item, then one file entry item per folder and file (its long name when it has one).
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ShellLink.Flags
{
    [Flags]
    public enum LinkFlags : uint
    {
        HasLinkTargetIDList = 1 << 0,
        HasLinkInfo = 1 << 1,
        HasName = 1 << 2,
        HasRelativePath = 1 << 3,
        HasWorkingDir = 1 << 4,
        HasArguments = 1 << 5,
        HasIconLocation = 1 << 6,
        IsUnicode = 1 << 7,
        HasExpIcon = 1 << 14,
        EnableTargetMetadata = 1 << 19
    }
}

namespace ShellLink.Structures
{
    /// <summary>One shell item: its data, without the two-byte size that precedes it in the file.</summary>
    public class ItemID
    {
        public ItemID(byte[] data)
        {
            Data = data ?? throw new ArgumentNullException(nameof(data));
        }

        public byte[] Data { get; }
    }

    public class LinkTargetIDList
    {
        private static readonly Guid MyComputer = new Guid("20D04FE0-3AEA-1069-A2D8-08002B30309D");

        public List<ItemID> ItemIDList { get; } = new List<ItemID>();

        /// <summary>The file-system path the items name, or null when they don't name one.</summary>
        public string Path
        {
            get
            {
                var path = new StringBuilder();
                foreach (var item in ItemIDList)
                {
                    var data = item.Data;
                    if (data.Length == 0) return null;
                    var type = data[0];
                    if (type == 0x1F)
                    {
                        if (path.Length > 0 || data.Length < 18 || new Guid(data.AsSpan(2, 16)) != MyComputer) return null;
                    }
                    else if ((type & 0x70) == 0x20)
                    {
                        path.Append(ReadAnsi(data, 1).TrimEnd('\\')).Append('\\');
                    }
                    else if ((type & 0x70) == 0x30 && data.Length > 12 && path.Length > 0)
                    {
                        if (path[path.Length - 1] != '\\') path.Append('\\');
                        path.Append(ReadLongName(data) ?? ((type & 0x04) != 0 ? ReadUnicode(data, 12) : ReadAnsi(data, 12)));
                    }
                    else
                    {
                        return null;
                    }
                }
                return path.Length > 0 ? path.ToString() : null;
            }
        }

        /// <summary>The long name from the file entry's 0xBEEF0004 extension block, if it has one.</summary>
        private static string ReadLongName(byte[] data)
        {
            for (var i = 16; i + 4 <= data.Length; i++)
            {
                if (BitConverter.ToUInt32(data, i) != 0xBEEF0004) continue;
                var block = i - 4;
                var version = BitConverter.ToUInt16(data, block + 2);
                var offset = block + 18 + (version >= 7 ? 18 : 0) + (version >= 3 ? 2 : 0) + (version >= 9 ? 4 : 0) + (version >= 8 ? 4 : 0);
                return offset < data.Length ? ReadUnicode(data, offset) : null;
            }
            return null;
        }

        private static string ReadAnsi(byte[] data, int offset)
        {
            var end = offset;
            while (end < data.Length && data[end] != 0) end++;
            return Encoding.Latin1.GetString(data, offset, end - offset);
        }

        private static string ReadUnicode(byte[] data, int offset)
        {
            var end = offset;
            while (end + 1 < data.Length && (data[end] != 0 || data[end + 1] != 0)) end += 2;
            return Encoding.Unicode.GetString(data, offset, end - offset);
        }
    }

    public class StringData
    {
        public bool IsUnicode { get; set; }

        public string IconLocation { get; set; }
    }

    /// <summary>The icon's path, with environment variables, for a shortcut flagged HasExpIcon.</summary>
    public class IconEnvironmentDataBlock
    {
        public IconEnvironmentDataBlock(string target)
        {
            Target = target;
        }

        public string Target { get; }
    }

    public class ExtraData
    {
        public IconEnvironmentDataBlock IconEnvironmentDataBlock { get; set; }
    }
}
