using System;
using System.Drawing;
using System.IO;

namespace CALVONO.Common.Extensions
{
    public static class ImageExtensions
    {
        /// <summary>
        /// Converte uma <see cref="Image"/> para <see cref="byte"/>[]
        /// </summary>
        /// <param name="img"></param>
        /// <returns></returns>
        public static byte[] ImageToByte(Image img)
        {
            try
            {
                ImageConverter converter = new ImageConverter();
                return (byte[])converter.ConvertTo(img, typeof(byte[]));
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Converte uma <see cref="byte"/>[] em <see cref="Image"/>
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        public static Image ByteToImage(byte[] b)
        {
            try
            {
                return Image.FromStream(new MemoryStream(b));
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }
}
