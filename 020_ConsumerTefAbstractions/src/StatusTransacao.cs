/*
 * Stored transaction states carried by TefTransacaoStatus, numbered like TefTransacao.Status's
 * documented codes 1 Confirmada and 2 Pendente.
 */
using System.ComponentModel;

namespace Consumer.TefAbstractions
{
    public enum StatusTransacao : byte
    {
        [Description("Erro")] Erro = 0,
        [Description("Confirmada")] Confirmada = 1,
        [Description("Pendente")] Pendente = 2,
        [Description("Estornada")] Estornada = 3
    }
}
