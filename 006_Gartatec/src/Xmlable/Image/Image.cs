/*
 * Declares enums for byte order, image file kinds and TIFF compression schemes.
 */
namespace Gartatec.Xmlable.Image
{
	public enum Endianness
	{
		LittleEndian,
		BigEndian
	}

	public enum ImageType
	{
		GIF,
		TIF,
		BPG,
		JPG,
		PNG,
		BMP,
		Unknow
	}

	public enum TiffCompression
	{
		None,
		CCITT3,
		FC_CCITT3,
		FC_CCITT4,
		LZW,
		PackBits,
		Unknown
	}
}
