/*
 * Holds two flags that filter kitchen items by produced and delivered state.
 */
namespace Consumer.ServiceAbstractions.Repositories.Models
{
    public class FiltroItemCozinha
    {
        #region PROPRIEDADES
        public bool Produzido { get; set; }
        public bool Entregue { get; set; }
        #endregion
    }
}
