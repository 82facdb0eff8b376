/*
 * Maps one row per NOMEAPPMENU, with a required one-character VISIVEL, a note and insert, update
 * and delete timestamps.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.APPS")]
public class APPS
{
    [Key, StringLength(100)]
    public string NOMEAPPMENU { get; set; }

    /// <summary>
    /// Required makes the column non-null, and StringLength(1) caps it at one character.
    /// </summary>
    [Required, StringLength(1)]
    public string VISIVEL { get; set; }

    [StringLength(100)]
    public string OBSERVACAO { get; set; }

    public DateTime DATAINSERT { get; set; }

    public DateTime? DATAUPDATE { get; set; }

    public DateTime? DATADELETE { get; set; }
}
