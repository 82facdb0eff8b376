namespace CALVONO.Gestor.Dto
{
    /// <summary>
    /// DTO que representa um computador/host que recebe licenças ou assinaturas.
    /// </summary>
    public class ComputerDto
    {
        /// <summary>
        /// Código interno do registro do computador.
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// Nome atribuído ao computador/host.
        /// </summary>
        public string? Nome { get; set; }

        /// <summary>
        /// Hash que representa o cliente associado a este computador (quando aplicável).
        /// </summary>
        public string? HashCustomer { get; set; }

        /// <summary>
        /// Identificação física única do computador.
        /// </summary>
        public string? IdentificacaoFisica { get; set; }

        /// <summary>
        /// Sistema operacional instalado.
        /// </summary>
        public string? SistemaOperacional { get; set; }

        /// <summary>
        /// Arquitetura do SO.
        /// </summary>
        public string? Arquitetura { get; set; }

        /// <summary>
        /// Tamanho do banco de dados associado ao computador/instalação.
        /// </summary>
        public decimal TamanhoBd { get; set; }

        /// <summary>
        /// Versão do cliente/consumer instalado no computador.
        /// </summary>
        public string? VersaoConsumer { get; set; }

        /// <summary>
        /// Indica se a ativação inicial foi realizada de forma offline.
        /// </summary>
        public bool AtivacaoInicialOffline { get; set; }

        /// <summary>
        /// Campo livre de observações.
        /// </summary>
        public string? Observacoes { get; set; }

        /// <summary>
        /// Referência para a entidade Cliente relacionada a este computador.
        /// </summary>
        public ClienteDto Cliente { get; set; } = null!;
    }
}
