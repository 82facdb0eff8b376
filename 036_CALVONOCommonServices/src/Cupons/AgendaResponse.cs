/*
 * Holds the result of a coupon schedule query: a flag plus the time windows for one weekday.
 */
using CALVONO.Common.Services.Cupons;
using System.Collections.Generic;

namespace CALVONO.Common.Services.Cupons
{
    public class AgendaResponse
    {
        public bool PossuiAgenda { get; set; }
        /// <summary>
        /// The validator iterates this list only when PossuiAgenda is true.
        /// </summary>
        public List<ICupomAgenda> Agendamentos { get; set; }
    }
}
