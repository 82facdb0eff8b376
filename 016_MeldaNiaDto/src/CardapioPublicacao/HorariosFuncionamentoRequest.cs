/*
 * Carries the opening-hours list, each HorarioFuncionamentoRequest giving a weekday number and a
 * start and end TimeSpan, plus audit dates and a session identifier.
 */
using System;
using System.Collections.Generic;

namespace MeldaNia.Dto.CardapioPublicacao
{
    [Serializable]
    public class HorariosFuncionamentoRequest
    {
        public ICollection<HorarioFuncionamentoRequest> HorariosFuncionamento { get; set; }

        public string IdentificadorSessao { get; set; }
    }

    [Serializable]
    public class HorarioFuncionamentoRequest
    {
        public long Codigo { get; set; }
        public int DiaSemana { get; set; }
        /// <summary>
        /// Nothing here checks that HorarioFim comes after HorarioInicio; both default to
        /// TimeSpan.Zero.
        /// </summary>
        public TimeSpan HorarioInicio { get; set; }
        public TimeSpan HorarioFim { get; set; }
        public DateTime DataInsert { get; set; }
        public DateTime? DataUpdate { get; set; }
        public DateTime? DataDelete { get; set; }
    }
}
