/*
 * Base for repositories that work over a connection passed in from outside.
 */
using System.Data;
using Consumer.CommonObjects.Logging;

namespace CALVONO.Common.Data.Command.Patterns.V2.Repositories
{
    public abstract class CmdRepository
    {
        public ILogger Logger { get; set; }
        public IDbConnection Connection { get; private set; }

        public CmdRepository(IDbConnection connection)
        {
            Connection = connection;
        }
        
        /// <summary>
        /// Opens the connection only when it is Closed and returns true only in that case; any
        /// other state is left as it is and returns false.
        /// </summary>
        protected bool AbrirConexao()
        {
            bool abriu = false;
            if (Connection.State == ConnectionState.Closed)
            {
                abriu = true;
                Connection.Open();
            }

            return abriu;
        }
    }
}
