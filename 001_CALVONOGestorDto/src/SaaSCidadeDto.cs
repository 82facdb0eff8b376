namespace CALVONO.Gestor.Dto
{
    public class SaaSCidadeDto
    {
        /// <summary>
        /// All four strings carry null! only to quiet nullable warnings; a new instance holds nulls
        /// until populated.
        /// </summary>
        public SaaSCidadeDto()
        {
        }

        /// <summary>
        /// Id da Cidade
        /// </summary>
        public string Id { get; set; } = null!;

        /// <summary>
        /// Id da UF
        /// </summary>
        public string IdUf { get; set; } = null!;

        /// <summary>
        /// Código do IBGE.
        /// </summary>
        public string CodigoIbge { get; set; } = null!;

        /// <summary>
        /// Descrição de cidade
        /// </summary>
        public string Descricao { get; set; } = null!;
    }
}
