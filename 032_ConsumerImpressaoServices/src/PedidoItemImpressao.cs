/*
 * Holds the formatted text of one print line: quantity prefix, name and price strings, each empty
 * when not shown.
 */
using Consumer.ServiceAbstractions.Services.Resumos.CupomModels.Commom;

namespace Consumer.Impressao.Services
{
    public class PedidoItemImpressao
    {
        public string Nome { get; set; }

        public string Quantidade { get; set; }

        public string ValorUnitario { get; set; }

        public string ValorTotal { get; set; }
    }
}
