/*
 * Builds the path of a text log file by joining the folder and base name, adding "_" plus the
 * current local date for Daily or "_" plus the date and time for Momentum, and ending with ".txt".
 * Both public extension methods forward to the same private builder. For example, folder "logs",
 * name "app" and occurrence One give "logs/app.txt" on a platform whose separator is "/".
 */
using Consumer.CommonObjects;
using CALVONO.Common.Extensions;
using System;
using System.IO;
using System.Text;

namespace Consumer.Logs.Text.Extensions
{
    public static class TextFileLoggerSettingsExtensions
    {
        static string GetFileNameInternal(string filePath, string fileName, FileOccurences occurence)
        {
            var filename = new StringBuilder();
            // The clock is read on every call, so a Daily name changes at local midnight and a
            // Momentum name can change between calls.
            var now = DateTime.Now;
            string? fileOccurence = null;

            filename.Append(Path.Combine(filePath, fileName));

            #region Definir o conteúdo do Occurence, conforme configuração do Arquivo
            if (occurence == FileOccurences.Daily)
            {
                fileOccurence = now.ToStringUniversalDate();
            }
            else if (occurence == FileOccurences.Momentum)
            {
                fileOccurence = now.ToStringUniversalDateTime();
            }
            #endregion Definir o conteúdo do Occurence, conforme configuração do Arquivo

            // Stays null for One or any other value that is not Daily or Momentum, so no
            // underscore is added.
            if (fileOccurence != null)
            {
                #region Concatena na variável de retorno o Occurence quando it is diferente de null
                filename.Append("_");
                filename.Append(fileOccurence);
                #endregion Concatena na variável de retorno o Occurence quando it is diferente de null
            }

            // Added unconditionally, so a name of "app.txt" becomes "app.txt.txt".
            filename.Append(".txt");
            return filename.ToString();
        }
        public static string GetFileName(this TextFileLoggerSettings self)
        {
            return GetFileNameInternal(self.FilePath, self.FileName, self.Occurence);
        }
        public static string GetFileName(this FileOccurences self, string filePath, string fileName)
        {
            return GetFileNameInternal(filePath, fileName, self);
        }
    }
}
