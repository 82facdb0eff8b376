using Consumer.CommonObjects.Logging;
using CALVONO.Gestor.Dto;
using System;
using System.Threading.Tasks;
using VersaoConsumerModel = Consumer.Common.Versoes.IVersaoConsumer;

namespace Consumer.Services.PedidoOnline
{
    /// <summary>
    /// Settings handed to the online-order services.
    /// </summary>
    public class PedidoOnlineSettings
    {
        public int CodigoUsuario { get; set; }
        public string Conexao { get; set; }

        /// <summary>
        /// Caso seja informado, checagem de atualização no começo do Gerente utilizará os dados para buscar a última versão.
        /// </summary>
        public string SerialHDeCPUeMAC { get; set; }
        public string ObterIdentificadorCompletoMaquina { get; set; }

        /// <summary>
        /// Caso seja informado, checagem de atualização no começo do Gerente utilizará os dados para buscar a última versão.
        /// </summary>
        public VersaoConsumerModel VersaoConsumer { get; set; }

        /// <summary>
        /// Caso seja informado, checagem de atualização no começo do Gerente utilizará os dados para buscar a última versão.
        /// </summary>
        public AssinaturaCompletaDto Assinatura { get; set; }

        /// <summary>
        /// The three strings are passed through as given by the caller. The extra int in the next
        /// callback is the limit it is named after.
        /// </summary>
        public Action<string, string, string> SalvarAppendLogErro { get; set; }
        public Action<string, string, string, int> SalvarAppendLogComLimite { get; set; }

        /// <summary>
        /// Nome do sistema + versão de app do tipo major.minor.revision (Ex: Consumer 13.58.71)
        /// </summary>
        public string VersaoSistemaResumida { get; set; }

        public ILogger Logger { get; set; }

        /// <summary>
        /// Callback para obter o access token para autenticação com o Delivery HUB (iFood)
        /// </summary>
        public Func<Task<string>> GetAccessTokenCallback { get; set; }
    }
}
