/*
 * A prompt and whether to show it; the generic subclass also stores a value of type T.
 */
namespace Consumer.Services.Pedido
{
    public class PerguntaVerificacao
    {
        public bool ExibirPergunta { get; set; }
        public string MensagemPergunta { get; set; }
    }

    public class PerguntaVerificacaoOriginal<T> : PerguntaVerificacao
    {
        public T ValorArmazenado { get; set; }
    }
}
