using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;

namespace Consumer.Services.Fiscal
{
    public class ValidacaoItem
    {
        /// <summary>
        /// Área onde ocorreu a validação como por exemplo Cliente ou Cabeçalho.
        /// </summary>
        public string Area { get; set; }

        /// <summary>
        /// Identificador único da validação como por exemplo CPF ou Código da nota.
        /// </summary>
        public string Identificador { get; set; }

        /// <summary>
        /// Mensagem da validação que ocorreu com a nota.
        /// </summary>
        public string Mensagem { get; set; }

        public ValidacaoItem()
        {
        }

        public ValidacaoItem(string area, string mensagem) : this()
        {
            this.Area = area;
            this.Mensagem = mensagem;
        }

        public ValidacaoItem(string area, string mensagem, string identificador) : this(area, mensagem)
        {
            this.Identificador = identificador;
        }

        /// <summary>
        /// Empty parts are left out, e.g. Area "Cliente", Identificador "CPF", Mensagem "inválido"
        /// gives "Cliente -&gt; CPF: inválido"; with only a message, the message alone.
        /// </summary>
        public override string ToString()
        {
            StringBuilder mensagem = new StringBuilder();

            if (!string.IsNullOrEmpty(this.Area))
            {
                mensagem.Append(this.Area + " -> ");
            }

            if (!string.IsNullOrEmpty(this.Identificador))
            {
                mensagem.Append(this.Identificador + ": ");
            }

            mensagem.Append(this.Mensagem);

            return mensagem.ToString();
        }

        /// <summary>
        /// Uses the same text as ToString and names no member.
        /// </summary>
        public ValidationResult ToValidationResult()
        {
            return new ValidationResult(this.ToString());
        }
    }
}
