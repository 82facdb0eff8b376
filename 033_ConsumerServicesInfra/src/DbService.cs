/*
 * Wraps database queries in response objects so callers receive either a value or the caught
 * exception instead of a thrown error. Server date/time, version and server mode come from
 * `Options.Unit.Db`, and the statement list comes from `Options.CmdUnit.DbCmd`. `Options` must be
 * assigned before any call; a missing one ends in the catch block as an error response.
 */
using System;

using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.RepositoriesCmd.DbCmd;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Geral;
using Consumer.Utils.Extensions.Logging;

namespace Consumer.Services.Infra
{
    public class DbService: IServiceUnit, IDbService
    {
        public ILogger Logger { get; set; }
        public IUnitOptions Options { get; set; }

        public SingleResponse<DateTime> ObterDataHoraServidor()
        {
            try
            {
                DateTime ret = Options.Unit.Db.ObterDataHoraServidor();
                return new SingleResponse<DateTime>(ret);
            }
            catch (Exception ex)
            {
                // `Logger` is optional, so a null logger skips logging but the error response is
                // still returned.
                Logger?.WriteException(ex);
                return new SingleResponse<DateTime>(ex);
            }
        }

        public SingleResponse<Version> ObterVersaoServidor()
        {
            try
            {
                Version ret = Options.Unit.Db.ObterVersaoServidor();
                return new SingleResponse<Version>(ret);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<Version>(ex);
            }
        }

        public ListResponse<SqlStatement> ObterComandos()
        {
            try
            {
                // The command unit is used here, not `Options.Unit`. Statements therefore come
                // from the command-side repository.
                return new ListResponse<SqlStatement>(Options.CmdUnit.DbCmd.GetStatements());
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<SqlStatement>(ex);
            }
        }

        public SingleResponse<string> ObterServerMode()
        {
            try
            {
                return new SingleResponse<string>(Options.Unit.Db.ObterServerMode());
            }
            catch (Exception ex)
            {
                // Unlike the other methods, the exception is returned without being written to
                // `Logger`.
                return new SingleResponse<string>(ex);
            }
        }
    }
}
