/*
 * Serves PEDIDOSENHA rows as IPedidoSenhaRepository purely through the generic EF entity
 * repository base, adding no queries of its own.
 */
using Consumer.ServiceAbstractions.Repositories;

using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Infra.Repositories
{
    public class PedidoSenhaRepository : EFEntityRepository<PEDIDOSENHA, ConsumerContext>, IPedidoSenhaRepository
    {
        public PedidoSenhaRepository(ConsumerContext context) : base(context)
        {
        }
    }
}
