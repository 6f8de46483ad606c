// Stand-in for JPGEncoder, the JPEG encoder that ShareHandler uses: it encodes the texture's
// pixels as JPEG at the given quality through SkiaSharp.
using SkiaSharp;
using UnityEngine;

public class JPGEncoder
{
	Texture2D texture;
	
	int quality;
	
	byte[] bytes;
	
	public JPGEncoder(Texture2D texture, float quality)
	{
		this.texture = texture;
		this.quality = (int)quality;
	}
	
	public void doEncoding()
	{
		bytes = texture.Encode(SKEncodedImageFormat.Jpeg, quality);
	}
	
	public byte[] GetBytes()
	{
		return bytes;
	}
}
