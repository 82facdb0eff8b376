using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace CALVONO.Common.ImageComparison.ComInterop
{
    /// <summary>A thin COM helper for comparing screenshots. Good for comparing a screenshot from
    /// IE9 with a screenshot from Firefox.</summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("221de9e9-852a-4a8a-bba7-b9727a8a155d")]
    [ProgId("CALVONO.Common.ImageComparison.ImageTool")]
    public class ComImageTool : _ImageTool
    {
        /// <summary>
        /// Retorna a porcentagem de diferença entre imagens, com filtro em cima do arquivo.
        /// </summary>
        /// <param name="image1Path"></param>
        /// <param name="image2Path"></param>
        /// <param name="threshold"></param>
        /// <returns></returns>
        public float GetPercentageDifference(string image1Path, string image2Path, byte threshold)
        {
            // Exposed to COM through the Guid and ProgId above. All the work is done by ImageTool;
            // this wrapper adds no checks of its own on the paths or the threshold.
            return ImageTool.GetPercentageDifference(image1Path, image2Path, threshold);
        }
    }
}
