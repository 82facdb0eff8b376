using System;
using System.IO;
using System.IO.Compression;

namespace DeliveryIntegration.Infra.CrossCutting.Utils
{

    /// <summary>
    /// Decompresses a gzip file that holds a single stream. The output name is the source name
    /// without its last extension, placed in outputPath.
    /// </summary>
    public static class FileInfoUtil
    {

        /// <summary>
        /// Descompacta o arquivo no path de outputPath (trabalha apenas com arquivo unico)
        /// </summary>
        /// <param name="sourceFile"></param>
        /// <param name="outputPath"></param>
        /// <returns>Caminho do arquivo de saida</returns>
        public static string UnzipSingleFile(string sourceFile, string outputPath)
        {
            FileInfo fileToDecompress = new FileInfo(sourceFile);

            // For example, "orders.json.gz" becomes "orders.json".
            var destinationFileName = Path.ChangeExtension(fileToDecompress.Name, null);
            var destino = Path.Combine(outputPath, destinationFileName);
            var extensao = new FileInfo(destino).Extension;

            try
            {
                //Antes de descompactar remove o arquivo de destino, caso exista
                File.Delete(destino);
            }
            catch
            {
                //Arquivo em uso: gera um novo nome para o destino
                var DateTimeNow = DateTime.Now.ToString("yyyyMMdd_HHmmss");
                var innerFileName = Path.GetFileNameWithoutExtension(destinationFileName) + "_" + DateTimeNow + extensao;
                destino = Path.Combine(outputPath, innerFileName);
            }

            using (FileStream originalFileStream = fileToDecompress.OpenRead())
            {

                // File.Create truncates any existing file at the destination.
                using (Stream newFile = File.Create(destino))
                {
                    using (GZipStream decompressionStream = new GZipStream(originalFileStream, CompressionMode.Decompress))
                    {
                        decompressionStream.CopyTo(newFile);
                    }
                }
            }
            return destino;
        }        

    }
}
