namespace CALVONO.Gestor.Dto
{
    using System;

    /// <summary>
    /// DTO que representa uma licença de software e seus metadados de utilização.
    /// Contém informações sobre vinculação a computador, ciclo de vida (criação, início e fim de uso)
    /// e estado atual da licença.
    /// </summary>
    public class LicencaDto
    {
        /// <summary>
        /// Identificador único da licença.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Identificador do computador ao qual a licença está associada (se houver).
        /// </summary>
        public int? IdComputadorAssociado { get; set; }

        /// <summary>
        /// Documento principal do titular da licença.
        /// </summary>
        public string DocumentoPrincipal { get; set; }

        /// <summary>
        /// Razão social do titular.
        /// </summary>
        public string RazaoSocial { get; set; }

        /// <summary>
        /// Nome da licença (descrição legível).
        /// </summary>
        public string NomeLicenca { get; set; }

        /// <summary>
        /// Indica se a licença foi emitida como gratuita.
        /// </summary>
        public bool Gratuita { get; set; }

        /// <summary>
        /// Nome do computador associado.
        /// </summary>
        public string NomeComputadorAssociado { get; set; }

        /// <summary>
        /// Data de início de uso da licença (quando ativada).
        /// </summary>
        public DateTime? DataInicioUso { get; set; }

        /// <summary>
        /// Data limite de uso da licença (expiração).
        /// </summary>
        public DateTime? DataLimiteUso { get; set; }

        /// <summary>
        /// Estado atual da licença.
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Lista/descrição de módulos adicionais contidos na assinatura/licença.
        /// </summary>
        public string ModulosAdicionais { get; set; }

        /// <summary>
        /// Quantidade em meses da licença/assinatura.
        /// </summary>
        public int QtdMeses { get; set; }

        /// <summary>
        /// Data de criação do registro da licença.
        /// </summary>
        public DateTime DataCriacao { get; set; }
    }
}
