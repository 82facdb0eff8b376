using System.Collections.Generic;

namespace CALVONO.Consumer.Mobile.Models
{
    /// <summary>
    /// Um slot do combo: as opções possíveis e a escolhida.
    /// </summary>
    public class ComboItemViewModel
    {
        public int Codigo { get; set; }

        public string Nome { get; set; }

        public bool Obrigatorio { get; set; }

        public List<ComboItemOpcaoSelecionada> TodasOpcoes { get; set; }

        public ComboItemOpcaoSelecionada OpcaoSelecionada { get; set; }
    }
}
