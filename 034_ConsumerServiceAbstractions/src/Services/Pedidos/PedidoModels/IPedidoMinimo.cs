/*
 * Minimum order header data. It holds type and origin enums and several nullable fields, among
 * them the number, the creator user, the collaborator and the customer contact. It also holds free
 * text, a head count and a flag for closing.
 */
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using System;
using CALVONO.Common;

namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
    /// <summary>
    /// Informacoes minimas do "cabecalho" do pedido
    /// </summary>
    public interface IPedidoMinimo
    {
        PedidosTipo TipoEnum { get; set; }
        PedidoOrigens OrigemEnum { get; set; }
        Int32? Numero { get; set; }
        String Observacao { get; set; }
        Int32? CodigoUsuarioCriador { get; set; }
        Int32? CodigoColaborador { get; set; }
        Int32? CodigoContatoCliente { get; set; }
        String Tag { get; set; }
        Int32? Senha { get; set; }
        Int32 QuantidadePessoas { get; set; }
        Boolean EmFechamento { get; set; }
    }
}
