/*
 * The program's images: the forms' 16x16 button icons and the program icon written beside
 * migrated shortcuts. The artwork is not part of this build, so each is a blank (fully transparent)
 * placeholder of the right size and format.
 */
using System.Drawing;
using System.IO;

namespace ZALDERIX.Properties
{
    internal static class Resources
    {
        internal static Bitmap Add_16x => Blank16();
        internal static Bitmap Checkmark_16x => Blank16();
        internal static Bitmap Edit_16x => Blank16();
        internal static Bitmap Eraser_16x => Blank16();
        internal static Bitmap Select_16x => Blank16();
        internal static Bitmap WebDestination_16x => Blank16();

        /// <summary>The program icon as the bytes of a .ico file: one blank 16x16 32-bit image.</summary>
        internal static byte[] StenauraIcon
        {
            get
            {
                const int size = 16;
                using var stream = new MemoryStream();
                using var writer = new BinaryWriter(stream);

                // ICONDIR: reserved, type 1 (icon), one image.
                writer.Write((short)0);
                writer.Write((short)1);
                writer.Write((short)1);

                // ICONDIRENTRY: width, height, no palette, reserved, planes, bit count, size, offset.
                const int pixelBytes = size * size * 4;
                const int maskBytes = size * 4; // 1 bit a pixel, rows padded to 4 bytes
                writer.Write((byte)size);
                writer.Write((byte)size);
                writer.Write((byte)0);
                writer.Write((byte)0);
                writer.Write((short)1);
                writer.Write((short)32);
                writer.Write(40 + pixelBytes + maskBytes);
                writer.Write(6 + 16);

                // BITMAPINFOHEADER: the height counts the colour and mask halves together.
                writer.Write(40);
                writer.Write(size);
                writer.Write(size * 2);
                writer.Write((short)1);
                writer.Write((short)32);
                writer.Write(0);
                writer.Write(pixelBytes + maskBytes);
                writer.Write(0);
                writer.Write(0);
                writer.Write(0);
                writer.Write(0);

                // Transparent pixels, then an AND mask that leaves every pixel transparent.
                writer.Write(new byte[pixelBytes]);
                for (var i = 0; i < maskBytes; i++)
                {
                    writer.Write((byte)0xFF);
                }

                writer.Flush();
                return stream.ToArray();
            }
        }

        private static Bitmap Blank16() => new Bitmap(16, 16);
    }
}
