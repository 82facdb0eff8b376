/*
 * Maps an item row of the ITENSPEDIDO table: product, quantity and prices, one-character flags,
 * production and delivery times with the collaborators involved, several value columns, and links
 * to its order, product, product detail, parent item, origin and fiscal record. The constructor
 * sets IMPRESSOFICHACONSUMO to "N" and creates all six child collections empty, so a new item can
 * take PROMOCAO, ITENSPEDIDOFILHOS, ITEMPEDIDOFICHA, CAMPANHAEXTRATO, ESTOQUEMOVIMENTACAO and
 * ITEMPEDIDOTRANSF entries without null checks.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("ITENSPEDIDO")]
    public partial class ITENSPEDIDO
    {
        public ITENSPEDIDO()
        {
            // Only this flag gets a default; IMPRESSO and JUNCAOMESA are Required one-character
            // strings with no default, so they stay null and fail validation until the caller sets
            // them.
            IMPRESSOFICHACONSUMO = "N";
            PROMOCAO = new HashSet<PROMOCAO>();
            ITENSPEDIDOFILHOS = new HashSet<ITENSPEDIDO>();
            ITEMPEDIDOFICHA = new HashSet<ITEMPEDIDOFICHA>();
            CAMPANHAEXTRATO = new HashSet<CAMPANHAEXTRATO>();
            ESTOQUEMOVIMENTACAO = new HashSet<ESTOQUEMOVIMENTACAO>();
            ITEMPEDIDOTRANSF = new HashSet<ITEMPEDIDOTRANSF>();
        }

        [Key]
        public int CODIGO { get; set; }
        /// <summary>
        /// Order and product codes, quantity and unit value are all nullable, so an item can be
        /// saved without them, whereas DETALHES is Required and must be non-empty.
        /// </summary>
        public int? CODIGOPEDIDO { get; set; }
        public int? CODIGOPRODUTO { get; set; }
        public decimal? QUANTIDADE { get; set; }
        public decimal? VALORUNITARIO { get; set; }

        [Required]
        [StringLength(255)]
        public string DETALHES { get; set; }

        [Required]
        [StringLength(1)]
        public string IMPRESSO { get; set; }

        /// <summary>
        /// Non-nullable, so PRECOCUSTO holds 0 on a new item unless set.
        /// </summary>
        public decimal PRECOCUSTO { get; set; }

        [Required]
        [StringLength(1)]
        public string JUNCAOMESA { get; set; }

        public int? CODIGOCOLABORADOR { get; set; }

        public DateTime? DATAHORACADASTRO { get; set; }

        public DateTime? DATADELETE { get; set; }

        public DateTime? DATAHORAPRODUZIDO { get; set; }

        public DateTime? DATAHORAENTREGUE { get; set; }

        public int? CODIGOPAGAMENTO { get; set; }

        public int? CODIGOPRODUTODETALHE { get; set; }

        public int? CODIGOPAI { get; set; }

        [StringLength(255)]
        public string NOMEPRODUTO { get; set; }

        public int? CODIGOITEMPEDIDOTIPO { get; set; }

        public decimal? VALOROUTRO { get; set; }

        public decimal? VALORDESCONTO { get; set; }

        /// <summary>
        /// DatabaseGeneratedOption.Computed marks both minute counts as produced by the database;
        /// values set on this class are not written on insert or update.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public int? TEMPOENTREGAMINUTOS { get; set; }

        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public int? TEMPOPRODUCAOMINUTOS { get; set; }

        /// <summary>
        /// Código do coloborador que produzuiu
        /// </summary>
        public int? CODIGOCOLABORADORPRODUZIDO { get; set; }

        /// <summary>
        /// Código do coloborador que entregou
        /// </summary>
        public int? CODIGOCOLABORADORENTREGUE { get; set; }

        public string IMPRESSOFICHACONSUMO { get; set; }

        public short? VERSAOREG { get; set; }

        public short? VERSAOSINC { get; set; }

        public decimal? VALORITEM { get; set; }

        public decimal? VALORCOMPLEMENTO { get; set; }

        public decimal? VALORFILHO { get; set; }

        public decimal? VALORTOTAL { get; set; }

        public decimal? VALORICMSDESON { get; set; }

        public short? ICMSDESONDESCNF { get; set; }
        /// <summary>
        /// CODIGOITEMORIGEM is nullable but CODIGOPEDIDOORIGEM is not, so every item carries an
        /// origin code, and a new instance holds 0 there until set.
        /// </summary>
        public int? CODIGOITEMORIGEM { get; set; }

        public int CODIGOPEDIDOORIGEM { get; set; }

        public virtual PEDIDOORIGEM PEDIDOORIGEM { get; set; }

        public int? CODIGOPROMOCAO { get; set; }

        public virtual ICollection<CAMPANHAEXTRATO> CAMPANHAEXTRATO { get; set; }

        /// <summary>
        /// The ForeignKey binds CONTATOS to CODIGOCOLABORADOR, not to the produced-by or
        /// delivered-by codes, which have no navigation in this class.
        /// </summary>
        [ForeignKey("CODIGOCOLABORADOR")]
        public virtual CONTATOS CONTATOS { get; set; }

        public virtual ICollection<ESTOQUEMOVIMENTACAO> ESTOQUEMOVIMENTACAO { get; set; }

        public virtual ICollection<ITEMPEDIDOFICHA> ITEMPEDIDOFICHA { get; set; }

        public virtual ITEMPEDIDOFISCAL ITEMPEDIDOFISCAL { get; set; }

        /// <summary>
        /// Self-reference through the nullable CODIGOPAI: an item with no value there has no parent
        /// item.
        /// </summary>
        [ForeignKey("CODIGOPAI")]
        public virtual ITENSPEDIDO ITEMPEDIDOPAI { get; set; }

        public virtual ICollection<ITENSPEDIDO> ITENSPEDIDOFILHOS { get; set; }

        public virtual ICollection<ITEMPEDIDOTRANSF> ITEMPEDIDOTRANSF { get; set; }

        public virtual ITEMPEDIDOWIZARDOPCAO ITEMPEDIDOWIZARDOPCAO { get; set; }

        /// <summary>
        /// Each ForeignKey here names the nullable code it follows, so the navigation is null
        /// whenever that code is null.
        /// </summary>
        [ForeignKey("CODIGOPEDIDO")]
        public virtual PEDIDOS PEDIDOS { get; set; }

        [ForeignKey("CODIGOPRODUTODETALHE")]
        public virtual PRODUTODETALHE PRODUTODETALHE { get; set; }

        [ForeignKey("CODIGOPRODUTO")]
        public virtual PRODUTOS PRODUTOS { get; set; }

        /// <summary>
        /// Promoções aplicadas ao item (tabela ITEMPEDIDOPROMOCAO).
        /// </summary>
        public virtual ICollection<PROMOCAO> PROMOCAO { get; set; }
    }
}
