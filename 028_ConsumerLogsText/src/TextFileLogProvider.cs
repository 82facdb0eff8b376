using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Logs.LogProvider;
using Consumer.Logs.Text.Extensions;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Consumer.Logs.Text
{
    /// <summary>
    /// Stores entries in the text file chosen by the settings; Prepare must run first because it
    /// sets FileNamePath.
    /// </summary>
    public class TextFileLogProvider : ILogProvider<ILogEntry>
    {
        private readonly TextFileLoggerSettings loggerSettings;

        /// <summary>
        /// Logger da Classe
        /// </summary>
        public ILogger Logger { get; private set; }

        /// <summary>
        /// Nome do Arquivo de Log (com Path)
        /// </summary>
        public string FileNamePath { get; private set; }

        /// <summary>
        /// Data da criação do Provider
        /// </summary>
        public DateTime CreatedAt { get; private set; }

        public ILogFormatter<string> Formatter { get; set; }

        public TextFileLogProvider(TextFileLoggerSettings settings, DateTime createdAt)
        {
            loggerSettings = settings;
            CreatedAt = createdAt;
            Logger = new TextFileLogger(this);
        }

        /// <summary>
        /// Preparar o Provider, para que seja usado o Logger
        /// </summary>
        public SingleResponse<LogProviderInfo> Prepare()
        {
            SingleResponse<LogProviderInfo> response;
            var info = new LogProviderInfo();
            // The file name is fixed here, so a Daily or Momentum provider keeps writing to this
            // file until Prepare runs again.
            FileNamePath = loggerSettings.GetFileName();
            try
            {
                //#1 verificar se arquivo it is existe
                if (!File.Exists(FileNamePath))
                {
                    // A new Json file opens with "[" so the records that follow, each ending in a
                    // comma, sit inside an array.
                    var initialLine = "";
                    if (loggerSettings.ContentType == TextContentTypes.Json)
                        initialLine = "[";
                    //#2 Criar o arquivo e gravar a primeira linha
                    using var sw = new StreamWriter(FileNamePath, true, Encoding.UTF8);
                    if (initialLine.Length > 0)
                        sw.WriteLine(initialLine);
                }
                info.StatusOption = ProviderStatusOptions.Running;
                response = new SingleResponse<LogProviderInfo>(info);
            }
            catch (Exception ex)
            {
                info.StatusOption = ProviderStatusOptions.Error;
                info.Message = ex.GetInnerMostExceptionMessage();
                response = new SingleResponse<LogProviderInfo>(ex);
            }
            // On failure the response is built from the exception, so the info with the error
            // status is attached here.
            if (response.Model == null)
            {
                response.Model = info;
            }
            return response;
        }

        /// <summary>
        /// Limpar o Arquivo
        /// </summary>
        public SingleResponse<LogProviderInfo> ClearData()
        {
            SingleResponse<LogProviderInfo> response;
            var info = new LogProviderInfo();
            try
            {
                // A missing file is not an error; the status is still Running.
                if (File.Exists(FileNamePath))
                {
                    File.Delete(FileNamePath);
                }

                info.StatusOption = ProviderStatusOptions.Running;
                response = new SingleResponse<LogProviderInfo>(info);
            }
            catch (Exception ex)
            {
                info.StatusOption = ProviderStatusOptions.NotRunning;
                info.Message = ex.GetInnerMostExceptionMessage();
                response = new SingleResponse<LogProviderInfo>(ex);
            }

            if (response.Model == null)
            {
                response.Model = info;
            }
            return response;
        }

        public SingleResponse<LogProviderInfo> ClearDataBefore(DateTime start)
        {
            SingleResponse<LogProviderInfo> response;
            var info = new LogProviderInfo();
            try
            {
                var tempFile = Path.GetTempFileName();
                // A line without a timestamp (the Json file's "[", or a further line of a logged
                // exception) goes with the entry above it; lines before the first entry are kept.
                var manter = true;
                var filterLines = File.ReadLines(FileNamePath).Where(r => manter = DataDaLinha(r) is DateTime data ? data >= start : manter);
                // Kept lines go to a temp file first, and the original is replaced only after the
                // write succeeds.
                File.WriteAllLines(tempFile, filterLines);
                File.Delete(FileNamePath);
                File.Move(tempFile, FileNamePath);
                info.StatusOption = ProviderStatusOptions.Running;
                response = new SingleResponse<LogProviderInfo>(info);
            }
            catch (Exception ex)
            {
                info.StatusOption = ProviderStatusOptions.Error;
                info.Message = ex.GetInnerMostExceptionMessage();
                response = new SingleResponse<LogProviderInfo>(ex);
            }

            if (response.Model == null)
            {
                response.Model = info;
            }
            return response;
        }
        public IExecutionResponse Insert(EntryStatus status, string? source, string? message, Exception? exception, string? user)
        {
            ExecutionResponse response;
            try
            {
                // Formatter has no default, so it must be set before inserting, or the call
                // returns an error response.
                var line = Formatter.Format(status, source, message, exception, user);

                // The file is opened and closed per entry, so each line is on disk once Insert
                // returns.
                using var sw = new StreamWriter(FileNamePath, true, Encoding.UTF8);
                sw.WriteLine(line);
                response = new ExecutionResponse();
            }
            catch (Exception ex)
            {
                response = new ExecutionResponse(ex);
            }
            return response;
        }


        public ListResponse<ILogEntry> Select(DateTime start, DateTime end, int rowCount, EntryStatus? status)
        {
            ListResponse<ILogEntry> response = null;
            var logs = new List<ILogEntry>();
            var length = DateTime.Now.ToStringUniversal().Length;
            try
            {
                // Both bounds are inclusive, lines without a timestamp are skipped, a given status
                // keeps only the lines whose status field (after the timestamp, or the Json "status")
                // is that status, and at most rowCount matching lines are read, in file order.
                var filterLines = File.ReadLines(FileNamePath).Where(r => DataDaLinha(r) >= start
                 && DataDaLinha(r) <= end
                 && (status == null || (loggerSettings.ContentType == TextContentTypes.Json ? r.Contains("\"status\":\"" + status + "\"") : r.Substring(length).StartsWith(";" + status + ";")))).Take(rowCount);
                foreach (var item in filterLines)
                {
                    ILogEntry entry = null;
                    try
                    {
                        // Lines the formatter cannot turn into an entry are skipped instead of
                        // failing the whole selection.
                        entry = Formatter.Transform(item);
                    }
                    catch (Exception)
                    {
                        entry = null;
                    }
                    if (entry != null)
                    {
                        logs.Add(entry);
                    }
                }
                response = new ListResponse<ILogEntry>(logs);
            }
            catch (Exception ex)
            {
                response = new ListResponse<ILogEntry>(false, ex.GetInnerMostExceptionMessage());
            }

            return response;
        }

        /// <summary>
        /// The timestamp a line starts with (in a Json record, the "data" value), the same length
        /// as ToStringUniversal produces; null for a line that does not start with one.
        /// </summary>
        private DateTime? DataDaLinha(string linha)
        {
            var inicio = loggerSettings.ContentType == TextContentTypes.Json ? "{\"data\":\"".Length : 0;
            var length = DateTime.Now.ToStringUniversal().Length;
            return linha.Length >= inicio + length ? linha.Substring(inicio, length).ToDateTimeOrNull() : null;
        }
    }
}
