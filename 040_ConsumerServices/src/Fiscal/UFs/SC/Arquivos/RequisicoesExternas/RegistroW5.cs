using System.ComponentModel.DataAnnotations;
using Consumer.CommonObjects;

namespace Consumer.Services.Fiscal.UFs.SC.Arquivos.RequisicoesExternas
{
    /// <summary>
    /// Closing record for the W4 block; its count must match the number of W4 lines written.
    /// </summary>
    public class RegistroW5
    {
        public static string Tipo => "W5";
     

        /// <summary>
        /// Cnpj Desenvolvedora
        /// </summary>
        [StringLength(14, MinimumLength = 14)]
        public string CnpjDesenvolvedora { get; set; }

        /// <summary>
        /// Inscricao Estadual Desenvolvedora
        /// </summary>
        [StringLength(14, MinimumLength = 14)]
        public string InscricaoEstadualDesenvolvedora { get; set; }

        /// <summary>
        /// Total de registros W4
        /// </summary>
        [StringLength(6, MinimumLength = 6)]
        public string TotalRegistrosW4 { get; set; }

    }
}
