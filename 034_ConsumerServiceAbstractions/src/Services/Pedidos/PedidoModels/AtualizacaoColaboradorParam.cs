/*
 * Adds an optional collaborator code and a message flag that starts as true to the fields of
 * OrigemBaseParam.
 */
using Consumer.ServiceAbstractions.Services.All;
using System;

namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
    [Serializable]
	public class AtualizacaoColaboradorParam : OrigemBaseParam
	{
		public int? CodigoColaborador { get; set; }
        public bool InserirMensagem { get; set; } = true;

    }
}
