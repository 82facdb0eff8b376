using System;

namespace CALVONO.Gestor.Dto
{
    /// <summary>
    /// DTO que representa dados de resposta retornados após o estendimento/geração de uma licença temporária.
    /// </summary>
    public class LicencaEstendidaDto
    {
        /// <summary>
        /// Email em hash do cliente que será associado à licença estendida.
        /// </summary>
        public string EmailHash { get; set; } = null!;

        /// <summary>
        /// Código (identificador numérico) do cliente dono da licença estendida.
        /// </summary>
        public int CodigoCliente { get; set; }

        /// <summary>
        /// Identificador da licença que foi gerada como resultado do estendimento.
        /// </summary>
        public int CodigoLicencaGerada { get; set; }

        /// <summary>
        /// Data de validade da licença recém-gerada.
        /// </summary>
        public DateTime DataValidade { get; set; }
    }
}
