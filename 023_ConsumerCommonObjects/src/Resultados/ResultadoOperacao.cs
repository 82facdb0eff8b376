/*
 * Operation result with an optional context string. Every constructor routes to the base
 * constructor, which also starts Validacoes as an empty list.
 */
namespace Consumer.CommonObjects.Resultados
{
    public class ResultadoOperacao : ResultadoOperacaoBase
    {
        /// <summary>
        /// Pode ter informações de contexto da operacão realizada.
        /// </summary>
        public string InfoDados { get; set; }
        /// <summary>
        /// The parameterless form means success with a null message and null InfoDados.
        /// </summary>
        public ResultadoOperacao() : this(true)
        {

        }

        public ResultadoOperacao(bool sucesso) : this(sucesso, null)
        {

        }

        public ResultadoOperacao(bool sucesso, string mensagem) : base(sucesso, mensagem)
        {
            this.InfoDados = null;
        }




    }

}
