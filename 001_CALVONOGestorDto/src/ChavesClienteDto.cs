namespace CALVONO.Gestor.Dto
{
    /// <summary>
    /// Dados-chave de um novo cliente, conferidos no servidor antes do cadastro.
    /// </summary>
    public class ChavesClienteDto
    {
        public string? Email { get; set; }
        public string? DocumentoPrincipal { get; set; }
    }
}
