/*
 * Describes one weekly time slot of a promotion: weekday number, start and end TimeSpan, plus
 * insert, update and delete timestamps.
 */
using System;

namespace MeldaNia.Dto
{
    /// <summary> Classe DTO de PromocaoAgenda </summary>
    /// <remarks>Gerada pelo Gerador de Código</remarks>
    [Serializable]
    public class MdPromocaoAgendaDto
    {
        #region Código Classe

        public int Codigo { get; set; }

        public int CodigoPromocao { get; set; }
        public int DiaSemana { get; set; }
        public TimeSpan HoraInicio { get; set; }
        public TimeSpan HoraFim { get; set; }
        public DateTime DataInsert { get; set; }
        public DateTime? DataUpdate { get; set; }
        /// <summary>
        /// Nullable, so null marks an entry that has no delete time.
        /// </summary>
        public DateTime? DataDelete { get; set; }

        #endregion Código Classe
    }
}
