/*
 * A service class that adds nothing of its own to ServiceContext; its two constructors pass the
 * logger plus either a connection string or an existing ConsumerContext to the base.
 */
using CALVONO.Consumer.Data.Context;
using Consumer.CommonObjects.Logging;
using Entities = CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Fidelidade
{
    public class CampanhaService : ServiceContext
    {
        public CampanhaService(ILogger logger, string connectionString) 
            : base(logger, connectionString)
        {

        }

        public CampanhaService(ILogger logger, ConsumerContext context) 
            : base(logger, context)
        {

        }


    }
}
