/*
 * Maps a KEYDATA row with an integer key, four string columns with no length or Required
 * attribute, and two nullable times, UPD and PNG; it has no navigations.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.KEYDATA")]
    public class KEYDATA
    {
        [Key]
        public int CODIGO { get; set; }
        public string ACE { get; set; }
        public string RJK { get; set; }
        public string SRK { get; set; }
        public string SSC { get; set; }
        public DateTime? UPD { get; set; }
        public DateTime? PNG { get; set; }

        public KEYDATA()
        {
        }
    }
}
