/*
 * Defines transfer objects for an order review and for a coupon. A coupon holds validity dates, an
 * active flag, usage limits, a minimum order value and discount settings. Its child lists of
 * weekly time windows and product details tie it to schedules and menu items.
 */
using System;
using System.Collections.Generic;

namespace MeldaNia.Dto
{
    public class MdAvaliacaoDto
    {
        public long CodigoPedido { get; set; }
        public Guid CodigoGuid { get; set; }
        public string NomeCliente { get; set; }
        public DateTime DataAvaliacao { get; set; }
        public decimal Pontuacao { get; set; }   
        public string Descricao { get; set; }   
        public string Telefone { get; set; }
    }

    public class MdCupomDto
    {
        public int CodigoFirebird { get; set; }
        public string Nome { get; set; }
        public DateTime ValidadeInicio { get; set; }
        public DateTime ValidadeFim { get; set; }
        public bool Ativo { get; set; }
        public bool SomentePrimeiraCompra { get; set; }
        /// <summary>
        /// Nullable, so an unset minimum or limit is kept apart from zero.
        /// </summary>
        public decimal? ValorMinimoPedido { get; set; }
        public int? QtdLimiteGeral { get; set; }
        public int? QtdLimiteCliente { get; set; }
        public decimal DescontoValor { get; set; }
        public string DescontoTipo { get; set; }
        public string AplicacaoTipo { get; set; }
        public string Descricao { get; set; }
        public bool Oculto { get; set; }

        // Detalhes
        public List<MdCupomAgendaDto> Agenda { get; set; }
        public List<MdCupomCardapioItemDto> Itens { get; set; }
    }
}
