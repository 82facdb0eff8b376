namespace CALVONO.Gestor.Dto
{
    /// <summary>
    /// DTO simples que representa um produto associado a uma assinatura.
    /// </summary>
    public class ProdutoDto
    {
        /// <summary>
        /// Identificação única do produto.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Nome/Marca do produto.
        /// </summary>
        public string Name { get; set; }
    }
}
