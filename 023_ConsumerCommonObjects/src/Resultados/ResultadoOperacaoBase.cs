using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;


namespace Consumer.CommonObjects.Resultados
{
    /// <summary>
    /// Sucesso and Mensagem are set only from the constructor arguments; nothing derives success
    /// from Validacoes.
    /// </summary>
    public abstract class ResultadoOperacaoBase
    {
        public bool Sucesso { get; set; }
        public string Mensagem { get; set; }

        /// <summary>
        /// Pode ter uma lista de validacoes, caso o objeto passado na operacao tenha erro de validacao.
        /// </summary>
        public List<ValidationResult> Validacoes { get; set; }

        public ResultadoOperacaoBase(bool sucesso, string mensagem)
        {
            this.Sucesso = sucesso;
            this.Mensagem = mensagem;

            // Starts as an empty list so callers can add findings without a null check.
            this.Validacoes = new List<ValidationResult>(); 

        }
    }

    /// <summary>
    /// Utilizada quando se precisa retornar informações em uma operacao.
    /// </summary>
    public class ResultadoOperacao<T> : ResultadoOperacaoBase
    {
        public T InfoDados { get; set; }

        /// <summary>
        /// A new result counts as successful until a caller says otherwise.
        /// </summary>
        public ResultadoOperacao() : this(true)
        {

        }

        /// <summary>
        /// The message defaults to an empty string, not null as in the non-generic
        /// ResultadoOperacao.
        /// </summary>
        public ResultadoOperacao(bool sucesso) : this(sucesso, "")
        {

        }

        public ResultadoOperacao(bool sucesso, string mensagem) : base(sucesso, mensagem)
        {

        }

     

    }

}
