/*
 * Compares two image files by scaling each to a 16x16 grid of gray levels and reporting the share
 * of cells whose levels differ by more than a threshold.
 */
using System;
using System.Drawing;

namespace CALVONO.Common.ImageComparison
{
    public static class ImageTool
    {
        /// <summary>
        /// Reduz as duas imagens a 16x16 em tons de cinza e retorna a fração (0 a 1) dos pixels
        /// cuja diferença de tom passa do threshold.
        /// </summary>
        public static float GetPercentageDifference(string image1Path, string image2Path, byte threshold)
        {
            byte[,] cinza1 = ObterTonsCinza(image1Path);
            byte[,] cinza2 = ObterTonsCinza(image2Path);
            int diferentes = 0;
            for (int x = 0; x < 16; x++)
            {
                for (int y = 0; y < 16; y++)
                {
                    // The subtraction happens in int, so threshold 0 counts every unequal cell and
                    // threshold 255 counts none.
                    if (Math.Abs(cinza1[x, y] - cinza2[x, y]) > threshold)
                        diferentes++;
                }
            }
            // The grid has 256 cells, so 64 differing cells give 0.25.
            return diferentes / 256f;
        }

        private static byte[,] ObterTonsCinza(string caminho)
        {
            var tons = new byte[16, 16];
            using (var original = Image.FromFile(caminho))
            using (var reduzida = new Bitmap(original, 16, 16))
            {
                for (int x = 0; x < 16; x++)
                {
                    for (int y = 0; y < 16; y++)
                    {
                        Color cor = reduzida.GetPixel(x, y);
                        // Plain channel average, e.g. (255, 0, 0) gives 85; the int sum tops out
                        // at 765, so after dividing by 3 the cast back to byte cannot wrap.
                        tons[x, y] = (byte)((cor.R + cor.G + cor.B) / 3);
                    }
                }
            }
            return tons;
        }
    }
}
