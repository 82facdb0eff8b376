namespace CALVONO.Gestor.Dto
{

    /// <summary>
    /// Dto Uf que consumimos API SaaS de configuração de vendas de software
    /// </summary>
    public class SaaSUfDto
    {

        /// <summary>
        /// Id and Sigla are declared non-null, but nothing here assigns them, so they stay null
        /// until deserialization fills them.
        /// </summary>
        public SaaSUfDto() { }

        /// <summary>
        /// Id da UF
        /// </summary>
        public string Id { get; set; } = null!;

        /// <summary>
        /// sigla da uf
        /// </summary>
        public string Sigla { get; set; } = null!;

        /// <summary>
        /// Descrição da uf
        /// </summary>
        public string? Descricao { get; set; } = null!;

        /// <summary>
        /// Codigo do Ibge da UF 
        /// </summary>
        public string CodigoIbge { get; set; }

    }
}
