/*
 * Image with an inherited key, raw bytes in Bild, a width and a height, plus a constant
 * placeholder string.
 */
namespace CYLATRO.WMS.MobileApp.Model.Image
{
    public class Image : KeyObject
    {
        public const string PlaceholderImage =
            "R0lGODlhAQABAAAAACwAAAAAAQABAAA=";

        public byte[] Bild { get; set; }

        public int Breite { get; set; }

        public int Hoehe { get; set; }
    }
}
