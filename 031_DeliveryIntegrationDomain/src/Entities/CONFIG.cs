/*
 * Maps one row of the Firebird.CONFIG table for Entity Framework, holding establishment data such
 * as name, address, tax identifiers, printer settings and many single-character option flags. The
 * class only carries data: nothing in it validates, converts or computes values, so the code that
 * reads and writes it must interpret each one. Its key is composite, built from 23 string
 * properties whose Column orders run from 0 to 22 and are scattered among the non-key properties.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.CONFIG")]
    public partial class CONFIG
    {
        /// <summary>
        /// StringLength only sets a maximum and no minimum, so null and empty values still pass for
        /// optional columns like this one.
        /// </summary>
        [StringLength(255)]
        public string NOMEESTABELECIMENTO { get; set; }

        /// <summary>
        /// One-character columns like this hold a flag code, and the class accepts any single
        /// character without restricting it to particular values.
        /// </summary>
        [StringLength(1)]
        public string MESAOUCOMANDA { get; set; }

        /// <summary>
        /// Nullable int, so null means no value is stored, which is not the same as zero.
        /// </summary>
        public int? NUMEROFICHAS { get; set; }

        [StringLength(255)]
        public string ENDERECO { get; set; }

        [StringLength(30)]
        public string TELEFONE { get; set; }

        [StringLength(50)]
        public string IMPRESSORA { get; set; }

        [StringLength(30)]
        public string PORTA { get; set; }

        public int? TAXASERVICO { get; set; }

        [StringLength(255)]
        public string CIDADE { get; set; }

        [StringLength(2)]
        public string UF { get; set; }

        [StringLength(10)]
        public string VERSAO { get; set; }

        [StringLength(1)]
        public string ATIVABUSCAPERSONALIZADAPRODUTO { get; set; }

        public int? COLUNASIMPRESSAO { get; set; }

        /// <summary>
        /// First of the key columns. Entity Framework identifies a row by all [Key] properties
        /// together in Column order, so Find and similar key lookups expect the values in that
        /// order, starting with CHAVE.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [StringLength(255)]
        public string CHAVE { get; set; }

        [Key]
        [Column(Order = 1)]
        [StringLength(255)]
        public string TOKEN { get; set; }

        [Key]
        [Column(Order = 2)]
        [StringLength(20)]
        public string CNPJ { get; set; }

        [Key]
        [Column(Order = 3)]
        [StringLength(20)]
        public string IE { get; set; }

        [Key]
        [Column(Order = 4)]
        [StringLength(1)]
        public string AGRUPARITENS { get; set; }

        [Key]
        [Column(Order = 5)]
        [StringLength(255)]
        public string PASTABACKUP { get; set; }

        [Key]
        [Column(Order = 6)]
        [StringLength(1)]
        public string PIZZAVALORMAIOR { get; set; }

        [Key]
        [Column(Order = 7)]
        [StringLength(1)]
        public string USARMAPASDELIVERY { get; set; }

        [Key]
        [Column(Order = 8)]
        [StringLength(1)]
        public string IMPRIMIRCODPRODCUPOMCOZINHA { get; set; }

        [Key]
        [Column(Order = 9)]
        [StringLength(1)]
        public string REMOVERPEDIDOVAZIOAUTOMATICO { get; set; }

        [Key]
        [Column(Order = 10)]
        [StringLength(1)]
        public string IGNORAPRIMEIRODIGITOICBOX { get; set; }

        [StringLength(255)]
        public string RAZAOSOCIAL { get; set; }

        [StringLength(10)]
        public string NUMERO { get; set; }

        [StringLength(50)]
        public string COMPLEMENTO { get; set; }

        [StringLength(255)]
        public string BAIRRO { get; set; }

        [StringLength(9)]
        public string CEP { get; set; }

        public int? CODIGOUF { get; set; }

        public int? CODIGOMUNICIPIO { get; set; }

        [StringLength(6)]
        public string FUSOHORARIO { get; set; }

        /// <summary>
        /// Key columns resume here after a run of non-key address fields. The Order values, not the
        /// position in the class, set the key order, so this is key column 11.
        /// </summary>
        [Key]
        [Column(Order = 11)]
        [StringLength(1)]
        public string COBRARCOMPLEMENTOPARCIAL { get; set; }

        [Key]
        [Column(Order = 12)]
        [StringLength(20)]
        public string NOMEPRODUTOPERSONALIZADO { get; set; }

        [Key]
        [Column(Order = 13)]
        [StringLength(1)]
        public string ATIVARPRODUTOPERSONALIZADO { get; set; }

        /// <summary>
        /// Even the 500-character coupon messages are part of the key, so editing the message text
        /// changes the identity of the row rather than just one value in it.
        /// </summary>
        [Key]
        [Column(Order = 14)]
        [StringLength(500)]
        public string MENSAGEMCUPOM1 { get; set; }

        [Key]
        [Column(Order = 15)]
        [StringLength(500)]
        public string MENSAGEMCUPOM2 { get; set; }

        [Key]
        [Column(Order = 16)]
        [StringLength(1)]
        public string ATRIBUIRUSUARIONOVOPEDIDO { get; set; }

        [Key]
        [Column(Order = 17)]
        [StringLength(1)]
        public string REMOVERCOMPLEMENTOSCUPOM { get; set; }

        [StringLength(255)]
        public string TOKEN65 { get; set; }

        public int? CODIGOCOMPUTADORGESTOR { get; set; }

        public int? CODIGOCLIENTEGESTOR { get; set; }

        /// <summary>
        /// Mapped to a date column, so any time of day set on this value is not kept in the
        /// database.
        /// </summary>
        [Column(TypeName = "date")]
        public DateTime? DATAENVIOEMAILLICENCA { get; set; }

        [Key]
        [Column(Order = 18)]
        [StringLength(1)]
        public string EXIBIRDOCUMENTOCUPOM { get; set; }

        /// <summary>
        /// LAT and LON are separate nullable doubles. Either can be null on its own, and no range
        /// is enforced on them.
        /// </summary>
        public double? LAT { get; set; }

        public double? LON { get; set; }

        [StringLength(40)]
        public string INSTANCIAFIREBIRD { get; set; }

        [Key]
        [Column(Order = 19)]
        [StringLength(1)]
        public string IMPRIMIRCONTAAOMARCARFECHAMENTO { get; set; }

        [Key]
        [Column(Order = 20)]
        [StringLength(1)]
        public string IMPRIMIRCUPOMCANCELAMENTO { get; set; }

        [Key]
        [Column(Order = 21)]
        [StringLength(1)]
        public string REIMPRESSAOMOBILE { get; set; }

        [Key]
        [Column(Order = 22)]
        [StringLength(1)]
        public string REMOVEROBSERVACOESCUPOM { get; set; }

        /// <summary>
        /// VERSAOREG and VERSAOSINC are nullable shorts, the same pair of columns found on
        /// CONTACORRENTE, CONTASBANCARIAS and CONTASPAGAR. This class sets neither of them.
        /// </summary>
        public short? VERSAOREG { get; set; }

        public short? VERSAOSINC { get; set; }

        [StringLength(14)]
        public string INSCRIMUNICIPAL { get; set; }

        /// <summary>
        /// Unlike the similarly named ATRIBUIRUSUARIONOVOPEDIDO, this flag is not part of the key,
        /// so changing it leaves the row's identity unchanged.
        /// </summary>
        [StringLength(1)]
        public string ATRIBUIRUSUNOVOPEDENTREGADOR { get; set; }

        [StringLength(1)]
        public string IMPORTARPRODUTO { get; set; }
    }
}
