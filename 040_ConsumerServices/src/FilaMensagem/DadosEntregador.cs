/*
 * Holds one contact code, set by the integer constructor or later through the property; the
 * parameterless constructor leaves it zero.
 */
using Consumer.ServiceAbstractions.Services.Pedidos;

namespace Consumer.Services.FilaMensagem
{
    public class DadosEntregador 
    {
        public int CodigoContato { get; set; }

        public DadosEntregador() { }

        public DadosEntregador(int codigo)
        {
            this.CodigoContato = codigo;
        }
    }
}
