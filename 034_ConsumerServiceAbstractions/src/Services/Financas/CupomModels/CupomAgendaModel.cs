/*
 * One weekly time window for a coupon, keyed by coupon code, with insert, update and delete
 * timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Financas.CupomModels
{
    public class CupomAgendaModel
    {
        [Key]
        public int Codigo { get; set; }
        public int CodigoCupom { get; set; }
        /// <summary>
        /// A plain int; nothing here restricts it to seven values or fixes which number is Sunday.
        /// </summary>
        public int DiaSemana { get; set; }
        /// <summary>
        /// The start and end are TimeSpan values, and nothing here enforces start before end.
        /// </summary>
        public TimeSpan HoraInicio { get; set; }
        public TimeSpan HoraFim { get; set; }
        public DateTime DataInsert { get; set; }
        public DateTime? DataUpdate { get; set; }
        public DateTime? DataDelete { get; set; }
    }
}
