/*
 * Parameters for deleting a category: user code, administrator code and reason, exposed through
 * IRemocaoParam.
 */
using Consumer.ServiceAbstractions.Services.All;

namespace Consumer.ServiceAbstractions.Services.Financas.CategoriaContaModels
{
    public class ExclusaoCategoriaParam : IRemocaoParam
    {
        public int CodigoUsuario { get; set; }
        public int CodigoUsuarioAdmin { get; set; }
        public string Motivo { get; set; }
    }
}
