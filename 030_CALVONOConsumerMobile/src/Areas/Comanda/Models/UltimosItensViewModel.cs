/*
 * Builds display rows for order items: the constructor maps each ITENSPEDIDO entity and its parent
 * order into an ItemViewModel. Each row then derives a text label from its number and the marker
 * passed in.
 */
using CALVONO.Consumer.Data.Entities;
using Consumer.Resources.Mobile.Comanda;

using CALVONO.Common;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace CALVONO.Consumer.Mobile.Areas.Comanda.Models
{
    public class ItemViewModel
    {
        public int Codigo { get; set; }
        public int? CodigoPai { get; set; }
        public int? CodigoItemPedidoTipo{ get; set; }
        public string NomeProduto { get; set; }
        public string Detalhes { get; set; }
        public decimal? Quantidade { get; set; }
        public DateTime DataHoraCadastro { get; set; }
        public int? NumeroMesa { get; set; }
        public int? CodigoPedido { get; set; }
        public int? CodigoPersonalizado { get; set; }
        public string MesaOuComanda { get; set; }
        public bool PedidoFechado { get; set; }
        /// <summary>
        /// Computed on each read. A number equal to one of the three listed PedidosTipo values
        /// takes that enum value's description. Any other positive number gives "Mesa" or "Comanda"
        /// plus the number, depending on whether MesaOuComanda is exactly "M": 12 with "M" gives
        /// "Mesa 12", and with "C" gives "Comanda 12". Zero, a negative number or null gives an
        /// empty string, and a null MesaOuComanda with a positive number throws
        /// NullReferenceException.
        /// </summary>
        public string MesaBalcaoCaixaDeliveyDescricao
        {
            get
            {
                string ret = "";
                switch (NumeroMesa)
                {
                    case (int)PedidosTipo.BALCAO:
                    case (int)PedidosTipo.TELENTREGA:
                    case (int)PedidosTipo.PEDIDO_INTERNET:
                        ret = EnumHelper.GetDescription((PedidosTipo)NumeroMesa);
                        break;
                    default:
                        if (NumeroMesa > 0)
                        {
                            ret = (MesaOuComanda.Equals("M") ? "Mesa" : "Comanda") + " " + NumeroMesa;
                        }
                        break;
                }
                return ret;
            }
        }
    }

    public class UltimosItensViewModel
    {
        /// <summary>
        /// Every item gets the same mesaOuComanda, and each item's PEDIDOS must be non-null. A
        /// missing order number becomes 0, and a missing registration time becomes
        /// DateTime.MinValue.
        /// </summary>
        public UltimosItensViewModel(ICollection<ITENSPEDIDO> items, string mesaOuComanda)
        {
            List<ItemViewModel> itens = new List<ItemViewModel>();
            Helper.ForEach(items, item =>
            {
                itens.Add(new ItemViewModel
                {
                    Codigo = item.CODIGO,
                    CodigoItemPedidoTipo = item.CODIGOITEMPEDIDOTIPO,
                    CodigoPai = item.CODIGOPAI,
                    DataHoraCadastro = item.DATAHORACADASTRO.GetValueOrDefault(),
                    NomeProduto = item.NOMEPRODUTO,
                    NumeroMesa = item.PEDIDOS.NUMERO.GetValueOrDefault(),
                    Quantidade = item.QUANTIDADE,
                    Detalhes = item.DETALHES,
                    CodigoPedido = item.CODIGOPEDIDO,
                    CodigoPersonalizado = item.PEDIDOS.SENHA,
                    MesaOuComanda = mesaOuComanda,
                    PedidoFechado = item.PEDIDOS.DATAFECHAMENTO.HasValue
                });
            });
            Itens = itens;
        }

        public ICollection<ItemViewModel> Itens { get; set; }
    }
}
