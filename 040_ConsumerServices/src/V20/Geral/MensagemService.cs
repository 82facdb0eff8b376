/*
 * Supplies fixed message texts: a removal marker and a formatted not-found message.
 */
using System;
using System.Linq.Expressions;
using Consumer.ServiceAbstractions.Services.Geral;
using Consumer.Resources.Services;

namespace Consumer.Services.V20.Geral
{
    public class MensagemService : ServiceUnit, IMensagemService
    {
        public String RemoverItemFicha {
            get {
                return "REMOVER";            
            }
        }

        /// <summary>
        /// Fills the shared not-found resource template with id, the same template LogService uses
        /// when a code matches no row.
        /// </summary>
        public String NaoLocalizado<T>(T id, String origem)
        {
            return String.Format(PadraoRes.NaoLocalizado, id);
        }
        
    }
}
