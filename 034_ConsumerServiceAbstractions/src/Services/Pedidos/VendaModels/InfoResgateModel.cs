/*
 * Allow flag with an optional client code; the bool constructor sets Permite, and the other
 * constructor leaves it false.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.VendaModels
{
	public class InfoResgateModel
    {
		public bool Permite { get; set; }		
		public int? CodigoCliente { get; set; }

		public InfoResgateModel()
		{
			
		}

        public InfoResgateModel(bool permite)
        {
            Permite = permite;
        }
    }
}
