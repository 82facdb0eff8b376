/*
 * Order items grouped for invoicing: a parent element with an emit flag and a flag for considering
 * its children, plus a list of child elements.
 */
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Fiscal.NFComumModels
{
    public class ElementoItemPedidoViewModel
    {
        public int CodigoItemPedido { get; set; }
        public bool EmiteNotaFiscal { get; set; }
        public bool ConsideraFilhos { get; set; }
    }

    public class GrupoItemPedidoViewModel
    {
        public ElementoItemPedidoViewModel Elemento { get; set; }
        /// <summary>
        /// The empty default keeps Filhos non-null after parameterless construction, so callers can
        /// add children at once.
        /// </summary>
        public List<ElementoItemPedidoViewModel> Filhos { get; set; } = new List<ElementoItemPedidoViewModel>();

        public GrupoItemPedidoViewModel() {}
        /// <summary>
        /// The list is assigned by reference, not copied: later changes through either reference
        /// are visible in both, and passing null leaves Filhos null.
        /// </summary>
        public GrupoItemPedidoViewModel(ElementoItemPedidoViewModel elto, List<ElementoItemPedidoViewModel> filhos)
        {
            Elemento = elto;
            Filhos = filhos;
        }

    }
}
