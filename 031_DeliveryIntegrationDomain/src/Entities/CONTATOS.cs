/*
 * Maps one contact row for Entity Framework. Each row holds a name, phones, tax and ID numbers,
 * one inline address with optional coordinates, and a credit limit and current balance.
 * Navigations reach the contact's extra addresses, roles, tags, a courier, a delivery fee and
 * users.
 */
using System.Collections.Generic;
using Consumer.CommonObjects;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("CONTATOS")]
    public partial class CONTATOS
    {
        /// <summary>
        /// Only ENDERECOS starts as an empty set. CONTATOFUNCAO, CONTATOTAG and USUARIOS stay null
        /// on a new instance, so code that adds to them must create those collections first.
        /// </summary>
        public CONTATOS()
        {
            ENDERECOS = new HashSet<ENDERECO>();
        }
        [Key]
        public int CODIGO { get; set; }

        [StringLength(80)]
        public string NOME { get; set; }

        [StringLength(15)]
        public string FONEPRINCIPAL { get; set; }

        [StringLength(15)]
        public string FONERECADOS { get; set; }

        [StringLength(15)]
        public string FONECELULAR { get; set; }

        [StringLength(80)]
        public string ENDERECO { get; set; }

        [StringLength(60)]
        public string BAIRRO { get; set; }

        [StringLength(50)]
        public string CIDADE { get; set; }

        [StringLength(10)]
        public string CEP { get; set; }

        [StringLength(2)]
        public string UF { get; set; }

        //F - Pessoa Física, J - Pessoa Juridica
        [StringLength(2)]
        public string TIPO { get; set; }

        [StringLength(80)]
        public string EMAIL { get; set; }

        /// <summary>
        /// The date column type keeps only the calendar day. Any time part of DATADELETE,
        /// DATANASCIMENTO or DATAINSERT is dropped when stored.
        /// </summary>
        [Column(TypeName = "date")]
        public DateTime? DATADELETE { get; set; }


        [StringLength(20)]
        public string CNPJOUCPF { get; set; }

        [StringLength(20)]
        public string RGOUIE { get; set; }

        public int? CODIGOTAXAENTREGA { get; set; }

        [Column(TypeName = "date")]
        public DateTime? DATANASCIMENTO { get; set; }

        public decimal LIMITECREDITOCONTACORRENTE { get; set; }

        /// <summary>
        /// Required with a length of 1 means a single non-null character must be set before saving.
        /// The constructor leaves this value null.
        /// </summary>
        [Required]
        [StringLength(1)]
        public string BLOQUEARVENDAAPOSLIMITE { get; set; }

        public decimal SALDOATUALCONTACORRENTE { get; set; }

        public int COMISSAOCOLABORADOR { get; set; }

        public int? CODIGOCLIENTEORIGEM { get; set; }

        [StringLength(1)]
        public string SEXO { get; set; }

        [Column(TypeName = "date")]
        public DateTime? DATAINSERT { get; set; }
        /// <summary>
        /// Both coordinates are nullable, so a contact may store neither of them, or only one.
        /// </summary>
        public double? LAT { get; set; }
        public double? LON { get; set; }
        [StringLength(150)]
        public string COMPLEMENTO { get; set; }

        [StringLength(250)]
        public string REFERENCIA { get; set; }

        [StringLength(10)]
        public string NUMERO { get; set; }

        public short? CONTRIBUINTEICMS { get; set; }

        /// <summary>
        /// This is a non-nullable char, so a new instance holds '\0' until it is set.
        /// </summary>
        public char ARQUIVARFIADO { get; set; }

        public short? VERSAOREG { get; set; }

        public short? VERSAOSINC { get; set; }

        public short? CODIGOTIPODOCUMENTODESTINATARIO { get; set; }

        public short ICMSDESONDIMINUIVALORNF { get; set; }

        public int? CODIGOCONTATOPRINCIPAL { get; set; }

        public int? CODIGOMUNICIPIO { get; set; }

        public virtual ICollection<CONTATOFUNCAO> CONTATOFUNCAO { get; set; }

        public virtual ICollection<CONTATOTAG> CONTATOTAG { get; set; }

        /// <summary>
        /// The constructor fills this collection. The ENDERECO side points back to the contact
        /// through CODIGOCONTATO.
        /// </summary>
        public virtual ICollection<ENDERECO> ENDERECOS { get; set; }

        public virtual ENTREGADOR ENTREGADOR { get; set; }

        public virtual TAXAENTREGA TAXAENTREGA { get; set; }

        public virtual ICollection<USUARIOS> USUARIOS { get; set; }
    }
}
