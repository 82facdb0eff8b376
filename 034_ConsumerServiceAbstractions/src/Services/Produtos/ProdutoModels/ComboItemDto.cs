/*
 * Shapes a combo's composition: ComposicaoComboDto joins one ComboItemDto with its list of
 * ComboItemOpcaoDto options. Both types carry an Excluido flag and a string CodigoGuid beside
 * their integer codes. Each option also holds its price inside the combo and a quantity.
 */
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Produtos.ProdutoModels
{
    public class ComboItemDto
    {
        public int Codigo { get; set; }
        public int CodigoProdutoDetalhe { get; set; }
        public bool Obrigatorio { get; set; }
        public string Nome { get; set; }
        public bool Excluido { get; set; }

        public string CodigoGuid { get; set; }
    }

    public class ComboItemOpcaoDto
    {
        /// <summary>
        /// Nullable, so an option can carry no item code at all.
        /// </summary>
        public int? CodigoComboItem { get; set; }
        public int CodigoProdutoDetalhe { get; set; }
        public string NomeProdutoDetalheExtendido { get; set; }
        public bool Excluido { get; set; }
        public decimal PrecoNoCombo { get; set; }
        public decimal Quantidade { get; set; }
        public string CodigoGuid { get; set; }
    }

    public class ComposicaoComboDto
    {
        public ComboItemDto Item { get; set; }
        public List<ComboItemOpcaoDto> Opcoes { get; set; }
    }
}
