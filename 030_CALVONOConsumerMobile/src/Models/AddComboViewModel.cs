using System.Collections.Generic;

namespace CALVONO.Consumer.Mobile.Models
{
    /// <summary>
    /// Tela de montagem de combo da Comanda: um item por slot do combo, cada um com a opção escolhida.
    /// </summary>
    public class AddComboViewModel
    {
        public int CodigoProdutoDetalhe { get; set; }

        public int CodigoProduto { get; set; }

        public string NomeProdutoExtendido { get; set; }

        public int? CodigoEtiqueta { get; set; }

        public List<ComboItemViewModel> ComboItens { get; set; }
    }
}
