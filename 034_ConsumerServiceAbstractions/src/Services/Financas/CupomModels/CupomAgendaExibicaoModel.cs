/*
 * Display row for a coupon schedule: a day written out and start and end times shaped for grid
 * columns.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Financas.CupomModels
{
    public class CupomAgendaExibicaoModel
    {
        [Key]
        public int Codigo { get; set; }
        public string DiaSemanaExtenso { get; set; }
        /// <summary>
        /// Times are typed DateTime here, unlike the TimeSpan fields of CupomAgendaModel, so only
        /// their time part is relevant to a grid.
        /// </summary>
        public DateTime HoraInicioGridColumn { get; set; }
        public DateTime HoraFimGridColumn { get; set; }
    }
}
