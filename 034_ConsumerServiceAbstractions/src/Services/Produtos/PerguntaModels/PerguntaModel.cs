/*
 * Describes one question for data binding. Data annotations make Descricao required and cap it at
 * 80 characters. Short and decimal bounds hold the minimum and maximum counts of answers and
 * items.
 */
using CALVONO.Consumer.Data.Entities;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Produtos.PerguntaModels
{
    public class PerguntaModel
    {
        public int Codigo { get; set; }
        [Required, StringLength(80)]
        public string Descricao { get; set; }
        public short QtdRespostasMin { get; set; }
        public short QtdRespostasMax { get; set; }
        public decimal QtdItensMin { get; set; }
        public decimal QtdItensMax { get; set; }
        public WizardTiposRespostas TipoResposta { get; set; }
        public string Instrucoes { get; set; }
        public string Cor { get; set; }
    }
}
