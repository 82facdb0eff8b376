using System;

namespace CALVONO.Gestor.Dto
{
    /// <summary>
    /// DTO representando informações de infraestrutura do cliente relacionadas ao servidor/host.
    /// Usado para registrar hostname, IPs e caminhos de banco de dados.
    /// </summary>
    public class ClienteInfoServerDto
    {
        /// <summary>
        /// Código interno do registro de informação do servidor.
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// Código do cliente proprietário destes dados de servidor.
        /// </summary>
        public int CodigoCliente { get; set; }

        /// <summary>
        /// Código de ativação associado à instalação no servidor (quando aplicável).
        /// </summary>
        public string? CodigoAtivacao { get; set; }

        /// <summary>
        /// Hostname do servidor onde a aplicação está instalada.
        /// </summary>
        public string? Hostname { get; set; }

        /// <summary>
        /// Caminho para o banco de dados.
        /// </summary>
        public string? PathDatabase { get; set; }

        /// <summary>
        /// IP da interface ethernet.
        /// </summary>
        public string? IpEthernet { get; set; }

        /// <summary>
        /// IP da interface wireless/Wi-Fi.
        /// </summary>
        public string? IpWireless { get; set; }

        /// <summary>
        /// Data de inserção do registro.
        /// </summary>
        public DateTime DataInsert { get; set; }

        /// <summary>
        /// Data de última atualização do registro (se houver).
        /// </summary>
        public DateTime? DataUpdate { get; set; }

        /// <summary>
        /// Data de exclusão do registro (se houver).
        /// </summary>
        public DateTime? DataDelete { get; set; }
    }
}
