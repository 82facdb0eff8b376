/*
 * Creates text-file log providers from a name, folder, occurrence mode and content type, and
 * attaches a formatter that matches the content type. ClearFiles is a separate helper that deletes
 * the files in one folder whose last write time is at or before a cutoff, logging each deletion
 * when a logger is supplied.
 */
using System;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using System.IO;
using Consumer.Logs.Text;
using Consumer.Logs.Text.Formatters;

namespace Consumer.Common.Logs
{
    public static class TextFileFactory
    {
        static TextFileLogProvider CreateProviderInternal(string fileName, string filePath, FileOccurences occurence, TextContentTypes contentType)
        {
            var settings = new TextFileLoggerSettings(fileName);
            settings.FileName = fileName;
            settings.FilePath = filePath;
            settings.Occurence = occurence;
            settings.ContentType = contentType;
            
            // Daily providers get DateTime.Today, a midnight value, as their creation time instead
            // of the current instant. TextLogging compares CreatedAt against DateTime.Today to
            // decide when to build a new daily provider.
            var createdAt = DateTime.Now;
            if (occurence == FileOccurences.Daily)
            {
                createdAt = DateTime.Today;
            }
            var provider = new TextFileLogProvider(settings, createdAt);
            // A content type other than PlainText or Json leaves Formatter unassigned here.
            if (contentType == TextContentTypes.PlainText)
            {
                provider.Formatter = new RecordPlainTextFormatter();
            }
            else if (contentType == TextContentTypes.Json)
            {
                provider.Formatter = new RecordJsonFormatter();
            }

            return provider;
        }

        public static TextFileLogProvider CreateProvider(string fileName, string filePath, FileOccurences occurence, TextContentTypes contentType)
        {
            return CreateProviderInternal(fileName, filePath, occurence, contentType);
        }

        public static void ClearFiles(string path, string searchPattern, DateTime limit, ILogger logger)
        {
            var proc = "ClearFiles";
            string msg = null;

            var files = Directory.GetFiles(path, searchPattern);
            foreach (var i in files)
            {
                var lastUpdate = File.GetLastWriteTime(i);
                // The comparison is <=, so a file last written exactly at limit is deleted. The
                // log entry is written before File.Delete runs.
                if (lastUpdate <= limit)
                {
                    msg = $"{i} - {lastUpdate}";
                    if (logger != null)
                        logger.WriteLog(EntryStatus.Info, proc, msg, null, null);

                    File.Delete(i);
                }
            }
        }
    }
}
