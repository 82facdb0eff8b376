using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    public partial class CONTATOS
    {
        /// <summary>
        /// With no main phone this is just NOME, so no dangling " - " is left.
        /// </summary>
        [NotMapped]
        public string NomeTelefone => string.IsNullOrEmpty(FONEPRINCIPAL) ? NOME : $"{NOME} - {FONEPRINCIPAL}";

        /// <summary>
        /// Null when NOME is null; otherwise the text before the first space.
        /// </summary>
        [NotMapped]
        public string PrimeiroNome => NOME?.Split(' ')[0];
    }
}
