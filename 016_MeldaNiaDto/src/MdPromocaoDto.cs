using System;
using System.Collections.Generic;

namespace MeldaNia.Dto
{
    /// <summary> Classe DTO de Promocao </summary>
    /// <remarks>Gerada pelo Gerador de Código</remarks>
    [Serializable]
    public class MdPromocaoDto
    {
        #region Código Classe

        public int Codigo { get; set; }
        public string CodigoGuid { get; set; }
        public string Nome { get; set; }
        /// <summary>
        /// Each flag publishes the promotion on its own channel, so one promotion can show on
        /// several at once.
        /// </summary>
        public bool Desktop { get; set; }
        public bool ComandaMobile { get; set; }
        public bool CardapioDigital { get; set; }

        /// <summary>
        /// Publicar para app MeldaNia
        /// </summary>
        public bool MeldaNia { get; set; }

        /// <summary>
        /// A para ATIVO
        /// I para INATIVO
        /// D para DELETADO
        /// </summary>
        public string Status { get; set; }

        public DateTime DataInsert { get; set; }
        public DateTime? DataUpdate { get; set; }
        public DateTime? DataDelete { get; set; }

        /// <summary>
        /// Weekly time windows and products of this promotion; either may be null or empty.
        /// </summary>
        public IEnumerable<MdPromocaoAgendaDto> Agenda { get; set; }
        public IEnumerable<MdPromocaoProdutoDto> Produtos { get; set; }

        #endregion Código Classe
    }
}
