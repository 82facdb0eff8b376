/*
 * Carries one query result row. The constructor keeps the raw row text and starts an empty Valores
 * list, and every other member is a plain settable slot.
 */
using System;
using System.Collections.Generic;

namespace MelvoLix.Commom
{
    public class DadosNFViewModel
    {
        /// <summary>
        /// Set only by the constructor, so the raw text stays as received for the object's
        /// lifetime.
        /// </summary>
        public string Linha { get; private set; }

        /// <summary>
        /// Starts empty rather than null, so callers can add name/value pairs without a null check.
        /// The public setter can still replace it, even with null.
        /// </summary>
        public List<KeyValuePair<string, string>> Valores { get; set; }

        /// <summary>
        /// Compatibilidade.
        /// </summary>
        public int? Lote { get; set; }

        public string Chave { get; set; }

        public string NumeroProtocolo { get; set; }

        /// <summary>
        /// Nullable, so a missing number stays null instead of becoming 0.
        /// </summary>
        public int? CodNF { get; set; }

        public int? Serie { get; set; }

        public int? NumNF { get; set; }

        /// <summary>
        /// Compatibilidade.
        /// </summary>
        public short? CodStat { get; set; }

        public string Situacao { get; set; }

        /// <summary>
        /// Compatibilidade.
        /// </summary>
        public string SituacaoEdoc { get; set; }

        /// <summary>
        /// Compatibilidade.
        /// </summary>
        public string Motivo { get; set; }

        public DateTime? DataEmissao { get; set; }

        public decimal? ValorTotal { get; set; }

        /// <summary>
        /// Compatibilidade.
        /// </summary>
        public long? NumProtCancelamento { get; set; }

        /// <summary>
        /// Compatibilidade.
        /// </summary>
        public string JustCancelamento { get; set; }

        /// <summary>
        /// Compatibilidade.
        /// </summary>
        public string ModoEntrada { get; set; }

        public int? NumeroCaixa { get; set; }

        //NFe
        public string DocumentoDestinatario { get; set; }

        public DadosNFViewModel(string linha)
        {
            Linha = linha;
            Valores = new List<KeyValuePair<string, string>>();
        }
    }
}
