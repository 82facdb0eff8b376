/*
 * Links a menu to a payment form and an optional card brand, both identified by consumer codes. It
 * also carries an enable flag and a combined display label.
 */
using MeldaNia.Common;
using System;
using System.Security.Principal;

namespace MeldaNia.Dto
{
    public class MdMetodoPagamentoDto
    {
        public MdMetodoPagamentoDto()
        {
            
        }

        public long Codigo { get; set; }
        
        public int? CodigoCardapio { get; set; }

        public int FormaPagtoCodigoConsumer { get; set; }
        
        public string FormaPagtoDescricaoConsumer { get; set; }

        public int? BandeiraCodigoConsumer { get; set; }
        
        public string BandeiraDescricaoConsumer { get; set; }

        public DateTime DataInsert { get; set; }
        
        public DateTime? DataUpdate { get; set; }

        public DateTime? DataDelete { get; set; }

        public bool Habilitar { get; set; }

        /// <summary>
        /// Joins form and brand with a single space. A null brand concatenates as empty, so
        /// "Dinheiro" with no brand gives "Dinheiro " with a trailing space.
        /// </summary>
        public string FormaPagtoBandeiraDescricao
        {
            get
            {
                return this.FormaPagtoDescricaoConsumer + " " + this.BandeiraDescricaoConsumer;
            }
        }
    }
}
