/*
 * Int-keyed DELIVERY contract whose three added members all take an int order code.
 */
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IDeliveryRepository : ICrudRepository<DELIVERY, int>
    {
        DELIVERY Selecionar(int codPedido);
        /// <summary>
        /// The two checks return bools for the same order code.
        /// </summary>
        bool VerificarDeliveryEntrega(int codPedido);
        bool VerificarIdAppEntregador(int codPedido);
    }
}
