/*
 * Lookup of note types by short key and NOME. NFINFO.CODNFTIPO refers here, with no collection
 * back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.NFTIPO")]
public class NFTIPO
{
    [Key]
    public short CODIGO { get; set; }

    public string NOME { get; set; }
}
