/*
 * Maps a row linking one CONTATOS to a CODIGOINTEGRACAO and ORIGEM string; unlike most entities
 * here, its table name has no schema-style prefix.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("CLIENTEINTEGRACAO")]
public class CLIENTEINTEGRACAO
{
    public CLIENTEINTEGRACAO()
    {
    }

    [Key]
    public int CODIGO { get; set; }

    public int CODIGOCONTATO { get; set; }

    [StringLength(255)]
    public string CODIGOINTEGRACAO { get; set; }

    [StringLength(80)]
    public string ORIGEM { get; set; }

    public DateTime DATAINSERT { get; set; }

    public DateTime? DATAUPDATE { get; set; }

    public DateTime? DATADELETE { get; set; }

    /// <summary>
    /// ForeignKey ties CONTATOS to CODIGOCONTATO, and because that int is non-nullable, every row
    /// must carry a CONTATOS code.
    /// </summary>
    [ForeignKey("CODIGOCONTATO")]
    public virtual CONTATOS CONTATOS { get; set; }
}
