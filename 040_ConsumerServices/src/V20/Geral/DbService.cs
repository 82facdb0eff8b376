/*
 * Exposes database-server facts (date and time, version, server mode) and the SQL statements known
 * to the command unit, each wrapped in a response object. Each method forwards one call to
 * Options.Unit.Db or Options.CmdUnit.DbCmd and wraps the returned value. On an exception it wraps
 * the exception instead, so callers get a response rather than a throw.
 */
#region Usings

using System;
using Consumer.Abstractions;
using Consumer.ServiceAbstractions;
using Consumer.ServiceAbstractions.RepositoriesCmd.DbCmd;
using Consumer.ServiceAbstractions.Services.Geral;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;

#endregion

namespace Consumer.Services.V20.Geral
{	
	public class DbService : ServiceUnit, IDbService
	{
		#region Public Methods

		public SingleResponse<DateTime> ObterDataHoraServidor()
		{
			try
            {
				return new SingleResponse<DateTime>(Options.Unit.Db.ObterDataHoraServidor());
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new SingleResponse<DateTime>(ex);
			}
		}

        public SingleResponse<Version> ObterVersaoServidor()
        {
            try
            {
                return new SingleResponse<Version>(Options.Unit.Db.ObterVersaoServidor());
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<Version>(ex);
            }
        }

        /// <summary>
        /// Statements come from the command unit (CmdUnit.DbCmd), not from the entity unit that the
        /// other methods use.
        /// </summary>
        public ListResponse<SqlStatement> ObterComandos()
        {
            try
            {
                return new ListResponse<SqlStatement>(
                    Options.CmdUnit.DbCmd.GetStatements());
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<SqlStatement>(ex);
            }
        }

	    /// <summary>
	    /// This catch wraps the exception without writing it to the logger, unlike the other
	    /// methods here.
	    /// </summary>
	    public SingleResponse<string> ObterServerMode()
	    {
	        try
	        {
	            return new SingleResponse<string>(Options.Unit.Db.ObterServerMode());
	        }
	        catch (Exception ex)
	        {
	            return new SingleResponse<string>(ex);
	        }
	    }


        #endregion
    }
}
