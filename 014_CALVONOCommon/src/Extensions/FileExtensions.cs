using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace CALVONO.Common.Extensions
{
    public static class FileExtensions
    {
        /// <summary>
        /// Retorna as informações de arquivos, de um diretório informado, com o nome informado ignorando extensão
        /// </summary>
        /// <param name="directory">Diretório dos arquivos</param>
        /// <param name="name">Nome do arquivo, ignorando extensão</param>
        /// <returns></returns>
        public static string[] GetFiles(string directory, string name)
        {
            var fileList = new List<string>();

            var folderInfo = new DirectoryInfo(directory);

            foreach (var file in folderInfo.GetFiles())
            {
                // Compares only the text before the first dot, case-sensitively, so "a.b.txt"
                // counts as name "a".
                if (Path.GetFileName(file.FullName).Split('.')[0].Equals(name))
                {
                    fileList.Add(file.FullName);
                }
            }

            return fileList.ToArray();
        }

        /// <summary>
        /// Keeps the extension of originalFile. For example, name "x" with "c:\in\y.PNG" gives
        /// "x.PNG" under directory.
        /// </summary>
        public static string BuildFileName(string directory, string name, string originalFile)
        {
            string _fileExt = Path.GetExtension(originalFile);
            string _filename = name + _fileExt;

            return Path.Combine(directory, _filename);
        }

        /// <summary>
        /// Subdirectories are listed before the destination is created. This stops the recursion
        /// from copying into itself when the destination lies inside the source.
        /// </summary>
        public static void CopyDirectory(string sourceDir, string destinationDir, bool recursive, bool overwrite)
        {
            // Get information about the source directory
            var dir = new DirectoryInfo(sourceDir);

            // Check if the source directory exists
            if (!dir.Exists)
                throw new DirectoryNotFoundException("Source directory not found: " + dir.FullName);

            // Cache directories before we start copying
            DirectoryInfo[] dirs = dir.GetDirectories();

            // Create the destination directory
            Directory.CreateDirectory(destinationDir);

            // Get the files in the source directory and copy to the destination directory
            foreach (FileInfo file in dir.GetFiles())
            {
                string targetFilePath = Path.Combine(destinationDir, file.Name);
                file.CopyTo(targetFilePath, overwrite);
            }

            // If recursive and copying subdirectories, recursively call this method
            if (!recursive)
                return;

            foreach (DirectoryInfo subDir in dirs)
            {
                string newDestinationDir = Path.Combine(destinationDir, subDir.Name);
                CopyDirectory(subDir.FullName, newDestinationDir, recursive, overwrite);
            }
        }

        /// <summary>
        /// Clears attributes first because File.Delete fails on read-only files. Then it empties
        /// the directory bottom-up, since Directory.Delete with false needs an empty directory.
        /// </summary>
        public static void DeleteDirectory(string targetDir)
        {
            string[] files = Directory.GetFiles(targetDir);
            string[] dirs = Directory.GetDirectories(targetDir);

            foreach (string file in files)
            {
                File.SetAttributes(file, FileAttributes.Normal);
                File.Delete(file);
            }

            foreach (string dir in dirs)
            {
                DeleteDirectory(dir);
            }

            Directory.Delete(targetDir, false);
        }

        /// <summary>
        /// The caller attributes fill in the member, file and line at the call site. The result
        /// looks like "Run[Worker:42]".
        /// </summary>
        public static string FormatSource(
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string fileName = "",
            [CallerLineNumber] int lineNumber = 0
        )
        {
            string fileNameWithoutExtension;
            try
            {
                fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
            }
            catch (Exception)
            {
                // Falls back to the raw path when it contains characters that are invalid in a
                // path.
                fileNameWithoutExtension = fileName;
            }
            return $"{memberName}[{fileNameWithoutExtension}:{lineNumber}]";
        }
    }
}
