/*
 * Input for adding an item. The size-price flag starts off. The base-price, item-value calculation
 * and message flags start on. Pricing options start with promotions not ignored and the current
 * value kept. It also has an optional collaborator and origin and a table-merge flag.
 */
using Consumer.Common;
using Consumer.ServiceAbstractions.Services.All;
using CALVONO.Common;
using CALVONO.Consumer.Data.Entities;
using System;
using System.ComponentModel.DataAnnotations;
using static Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemModel;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    [Serializable]
    public class NovoItemParam : OrigemBaseParam
    {
        public bool AtribuiPrecoTamanho { get; set; }
        public bool AtribuiPreco { get; set; } = true;
        public bool CalculaValorItem { get; set; } = true;
        public bool InserirMensagem { get; set; } = true;
        public ValorEstruturaParam Valor { get; set; } = new ValorEstruturaParam() { IgnorarPromocao = false, ManterValorAtual = true };
        public int? CodigoColaborador { get; set; }
        public PedidoOrigens? Origem { get; set; }
        public bool JuncaoMesa { get; set; }
    }
}
