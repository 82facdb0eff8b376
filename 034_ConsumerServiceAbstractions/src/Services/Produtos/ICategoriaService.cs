/*
 * Contract for category services; it declares no members yet.
 */
namespace Consumer.ServiceAbstractions.Services.Produtos
{
    public interface ICategoriaService
    {
    }
}
