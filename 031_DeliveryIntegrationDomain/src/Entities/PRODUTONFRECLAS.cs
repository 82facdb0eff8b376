/*
 * Maps a row with three required timestamps, INICIOEM, TERMINOEM and DATAINSERT, under an int key
 * and with no navigations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.PRODUTONFRECLAS")]
public class PRODUTONFRECLAS
{
    [Key]
    public int CODIGO { get; set; }

    public DateTime INICIOEM { get; set; }

    public DateTime TERMINOEM { get; set; }

    public DateTime DATAINSERT { get; set; }
}
