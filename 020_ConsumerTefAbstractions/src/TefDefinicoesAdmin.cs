using System;

namespace Consumer.TefAbstractions
{
    /// <summary>
    /// Callbacks that an administrative operation receives from the caller.
    /// </summary>
    public class TefDefinicoesAdmin
    {
        /// <summary>
        ///     Funcao que será chamada ao receber o resultado da transação
        ///         Props: Dados retornados,
        ///         Titulo da Janela
        /// </summary>
        public Action<string[], string> ExibicaoResultado { get; set; }
    }
}
