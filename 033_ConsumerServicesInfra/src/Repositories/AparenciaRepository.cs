/*
 * Reads the logo bytes from `APARENCIA`, returning null if the table is empty and an unordered
 * first row if there are several.
 */
using System.Linq;

using Consumer.ServiceAbstractions.Repositories;

using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Infra.Repositories
{
    public class AparenciaRepository : EFEntityRepository<APARENCIA, ConsumerContext>, IAparenciaRepository
    {
        public AparenciaRepository(ConsumerContext context) : base(context)
        {

        }

        public byte[] RetornaLogo()
        {
            return Db.APARENCIA.Select(a => a.LOGO).FirstOrDefault();
        }
    }
}
