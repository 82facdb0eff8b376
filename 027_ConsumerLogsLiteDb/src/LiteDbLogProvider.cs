/*
 * Writes log entries to a LiteDB file one record per call, reads them back, and exposes them
 * through ILogProvider. Each operation opens its own shared-connection LiteDatabase through GetDb
 * and disposes it before returning, so no handle is kept between calls. Errors are caught and
 * returned as response objects, not thrown, and the Prepare and Clear methods also attach a
 * LogProviderInfo whose status reports the outcome. Prepare builds the OccurredAt index used by
 * date filters, and ClearData drops it along with the collection. A second collection holds one
 * ControlParam record, which is used to detect a change in the caller's database identifier.
 */
using Consumer.Common;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Logs.LogProvider;
using Consumer.Utils.Extensions.Responses;
using LiteDB;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;


namespace Consumer.Logs.LiteDb
{
    public class LiteDbLogProvider : LiteDBServiceBase, ILogProvider<LiteDbLogRecord>
    {
        public ILogger Logger { get; private set; }


        public LiteDbLogProvider(string fileName) : base(fileName)
        {
            this.Inicializar();
        }

        /// <summary>
        /// The base class gets an empty path and the field is overwritten straight away, so GetDb
        /// uses the combined FilePath and FileName. A null settings object or a null part throws
        /// here.
        /// </summary>
        public LiteDbLogProvider(LiteDbLoggerSettings settings) : base("")
        {
            this.fileNameAndPath = Path.Combine(settings.FilePath, settings.FileName);
            this.Inicializar();
        }


        private void Inicializar()
        {
            // The logger keeps a reference back to this provider, so its WriteLog calls end in
            // InsertInternal.
            this.Logger = new LiteDbLogger(this);
        }

        private SingleResponse<LogProviderInfo> PrepareInternal()
        {
            SingleResponse<LogProviderInfo> resp;
            LogProviderInfo info = new LogProviderInfo();

            try
            {
                using(var db = this.GetDb())
                {
                    var col = db.GetCollection<LiteDbLogRecord>();
                    //Índice para melhora no filtro por data
                    col.EnsureIndex(r => r.OccurredAt);
                }

                info.StatusOption = ProviderStatusOptions.Ready;
                resp = new SingleResponse<LogProviderInfo>(info);
            }
            catch (Exception ex)
            {
                info.StatusOption = ProviderStatusOptions.Fail;
                info.Message = ex.GetInnerMostExceptionMessage();
                // Whichever branch ran, the check below attaches info when the response has no
                // Model, so the status and message still reach the caller.
                resp = new SingleResponse<LogProviderInfo>(ex);
            }

            if (resp.Model == null)
                resp.Model = info;

            return resp;
        }

        public SingleResponse<LogProviderInfo> Prepare()
        {
            return this.PrepareInternal();
        }

        public async Task<SingleResponse<LogProviderInfo>> PrepareAsync()
        {
            // The work runs synchronously on the calling thread, and Task.FromResult only wraps
            // the finished result.
            return await Task.FromResult<SingleResponse<LogProviderInfo>>(this.PrepareInternal());
        }



        public SingleResponse<LogProviderInfo> ClearData()
        {
            SingleResponse<LogProviderInfo> resp;
            LogProviderInfo info = new LogProviderInfo();

            try
            {
                // GetCollection<LiteDbLogRecord>() names the collection after the type, so nameof
                // targets that same collection.
                var colName = nameof(LiteDbLogRecord);
                using (var db = this.GetDb())
                {
                    // The drop is skipped when the collection does not exist, so clearing an empty
                    // file still reports Ready.
                    if (db.CollectionExists(colName))
                        db.DropCollection(colName);

                    //O índice será recriado na próxima execução do Prepare
                }

                info.StatusOption = ProviderStatusOptions.Ready;
                resp = new SingleResponse<LogProviderInfo>(info);
            }
            catch (Exception ex)
            {
                // PrepareInternal reports Fail on error, but the clear methods report Error.
                info.StatusOption = ProviderStatusOptions.Error;
                info.Message = ex.GetInnerMostExceptionMessage();
                resp = new SingleResponse<LogProviderInfo>(ex);
            }

            if (resp.Model == null)
                resp.Model = info;

            return resp;
        }


        public SingleResponse<LogProviderInfo> ClearDataBefore(DateTime start)
        {
            SingleResponse<LogProviderInfo> resp;
            LogProviderInfo info = new LogProviderInfo();

            try
            {
                // Matches on both date properties so records carrying the old misspelled field are
                // also purged. Records dated exactly at start are kept. A record without the old
                // field has it null, and null sorts below any date, so that side needs the value.
                Expression<Func<LiteDbLogRecord, bool>> expressionDelete = r => r.OccurredAt < start || (r.OcccuredAt != null && r.OcccuredAt < start);
                using (var db = this.GetDb())
                {
                    var col = db.GetCollection<LiteDbLogRecord>();

                    //Índice para melhorar o filtro
                    col.EnsureIndex(r => r.OccurredAt);

                    // The count runs the filter once so that DeleteMany is skipped when nothing
                    // matches. A file with no matching records is left untouched and still reports
                    // Ready.
                    var temData = col.Find(expressionDelete).Count() > 0;
                    if(temData)
                        col.DeleteMany(expressionDelete);
                }

                info.StatusOption = ProviderStatusOptions.Ready;
                resp = new SingleResponse<LogProviderInfo>(info);
            }
            catch (Exception ex)
            {
                info.StatusOption = ProviderStatusOptions.Error;
                info.Message = ex.GetInnerMostExceptionMessage();
                resp = new SingleResponse<LogProviderInfo>(ex);
            }

            if (resp.Model == null)
                resp.Model = info;

            return resp;
        }







        private IExecutionResponse InsertInternal(EntryStatus status, string source, string message, Exception exception, string user)
        {
            IExecutionResponse resp;

            try
            {
                // Entries logged without an exception store an empty string, not null.
                var exceptionMessage = "";
                if (exception != null)
                    exceptionMessage = exception.RetornaExcecaoDetalhadaComInner();

                // The timestamp is always taken here from the local clock, and callers cannot
                // supply their own OccurredAt.
                DateTime occurredAt = DateTime.Now;

                // The ID is assigned from SequenceGenerator.GenerateLong, not left to LiteDB.
                long newId = SequenceGenerator.GenerateLong();

                var data = new LiteDbLogRecord
                {
                    ID = newId,
                    OccurredAt = occurredAt,
                    Status = status,
                    Source = source,
                    Message = message,
                    ExceptionMessage = exceptionMessage,
                    User = user
                };

                using (var db = this.GetDb())
                {
                    var col = db.GetCollection<LiteDbLogRecord>();
                    col.Insert(data);
                }

                resp = new ExecutionResponse(true, "Success!");
            }
            catch (Exception ex)
            {
                resp = new ExecutionResponse(ex, "Erro ao gravar registro de log");
            }

            return resp;
        }

        public IExecutionResponse Insert(EntryStatus status, string source, string message, Exception exception, string user)
        {
            return this.InsertInternal(status, source, message, exception, user);
        }

        /// <summary>
        /// Like PrepareAsync, this completes synchronously before the task is returned.
        /// </summary>
        public async Task<IExecutionResponse> InsertAsync(EntryStatus status, string source, string message, Exception exception, string user)
        {
            return await Task.FromResult<IExecutionResponse>(this.InsertInternal(status, source, message, exception, user));
        }

        public ListResponse<LiteDbLogRecord> Select(DateTime start, DateTime end, int rowCount, EntryStatus? status)
        {
            ListResponse<LiteDbLogRecord> resp = null;
            List<LiteDbLogRecord> results = null;
            try
            {
                // Both bounds are inclusive: with start 08:00 and end 09:00, entries at exactly
                // 08:00 and 09:00 both match.
                Expression<Func<LiteDbLogRecord, bool>> expression = r => r.OccurredAt >= start && r.OccurredAt <= end;

                // A null status leaves the filter as the date range alone, so entries of every
                // status are returned.
                if (status.HasValue)
                    expression = expression.And(r => r.Status == status);

                // The database is opened read-only because Select never writes.
                using (var db = this.GetDb(true))
                {
                    var col = db.GetCollection<LiteDbLogRecord>();
                    // Sorting and Take run after Find, so the newest matches are kept. For
                    // example, 500 matches with rowCount 100 return the 100 latest. A rowCount of
                    // zero or less gives an empty list.
                    results = col.Find(expression).OrderByDescending(r => r.OccurredAt).Take(rowCount).ToList();
                }

                if (results == null)
                    results = new List<LiteDbLogRecord>();
                resp = new ListResponse<LiteDbLogRecord>(results);
            }
            catch (Exception ex)
            {
                resp = new ListResponse<LiteDbLogRecord>(false, ex.GetInnerMostExceptionMessage());
            }

            return resp;
        }




        /// <summary>
        /// Model is true when the stored id equals dbId or has just been created, and false when it
        /// differed. In the false case the stored id is replaced, so a repeat call with the same
        /// dbId returns true.
        /// </summary>
        private SingleResponse<bool> VerifyDbId(string dbId)
        {
            SingleResponse<bool> resp = null;
            ControlParam data = null;

            bool result = true;
            try
            {
                using (var db = this.GetDb())
                {
                    var col = db.GetCollection<ControlParam>();
                    col.EnsureIndex(r => r.Id);
                    // Control data lives in one record with Id 1. The first call on a new file
                    // stores dbId, and that call counts as a match.
                    data = col.FindById(1);
                    if (data == null)
                    {
                        data = new ControlParam
                        {
                            Id = 1,
                            DbId = dbId
                        };

                        col.Insert(data);
                    }
                    else if(data.DbId.ToStringOrEmptyString() != dbId)
                    {
                        // A mismatch is reported only once, because the stored id is updated in
                        // the same call.
                        result = false;
                        data.DbId = dbId;
                        col.Update(data);
                    }
                }

                resp = new SingleResponse<bool>
                {
                    Model = result
                };
            }
            catch (Exception ex)
            {
                resp = new SingleResponse<bool>(false, ex.GetInnerMostExceptionMessage());
            }

            return resp;
        }

        public ExecutionResponse CompareDbId(string dbId)
        {
            var resp = this.VerifyDbId(dbId);
            // A failed read or write is passed on as a failed ExecutionResponse.
            if (!resp.Success)
                return resp.ToExecutionResponse();

            // The match flag becomes the response's success value, so a changed id comes back in
            // the same unsuccessful shape as an error.
            return new ExecutionResponse(resp.Model); 
        }



    }
}
