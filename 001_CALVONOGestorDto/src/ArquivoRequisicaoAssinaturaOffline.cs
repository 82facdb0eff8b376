using System;

namespace CALVONO.Gestor.Dto
{
    /// <summary>
    /// DTO que representa o conteúdo gerado para solicitar uma assinatura offline.
    /// </summary>
    public class ArquivoRequisicaoAssinaturaOffline
    {
        /// <summary>
        /// Informações do PC que está realizando a operação offline.
        /// </summary>
        public ComputerDto Pc { get; set; }

        /// <summary>
        /// Data máxima em que o cliente deseja que o arquivo processado seja novamente consultado/baixado.
        /// </summary>
        public DateTime DataLimiteUpload { get; set; }

        /// <summary>
        /// Versão do Consumer (cliente) que está gerando o arquivo.
        /// </summary>
        public string? VersaoConsumer { get; set; }
    }
}
