/*
 * Byte result codes for a transaction; TefRespostaOperacao starts at Nenhum.
 */
namespace Consumer.TefAbstractions
{
    public enum RetornosTransacao : byte
    {
        Sucesso = 0,
        Nenhum = 1,
        Erro = 2,
        ErroPinPad = 3,
        TransacaoPendente = 4
    }
}
