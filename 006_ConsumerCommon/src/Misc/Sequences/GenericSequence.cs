using Consumer.Abstractions.Misc;
using System;

namespace Consumer.Common.Misc.Sequences
{
    /// <summary>
    /// Classe genérica que representa uma sequência.
    /// </summary>
    /// <typeparam name="T">Tipo do código da sequência, que serve para saber qual o item deve ser modificado na lista.</typeparam>
    /// <typeparam name="U">Tipo do conteúdo da sequência. Normalmente é uma lista do tipo afetado.</typeparam>
    [Serializable]
    public class GenericSequence<T, U> : ISequence<T, U>
    {
        /// <summary>
        /// Valor que vai identificar qual valor deve ser modificado na lista.
        /// </summary>
        public T Sequence { get; set; }

        /// <summary>
        /// Conteúdo que será utilizado na operação.
        /// </summary>
        public U Content { get; set; }

        /// <summary>
        /// Propriedade que indica se a sequência é do tipo novo.
        /// </summary>
        public bool IsNew { get; set; } = true;

        /// <summary>
        /// Propriedade é utilizada para identificar se a sequencia deve ser removida na lista.
        /// </summary>
        public bool Removed { get; set; }

        /// <summary>
        /// New instances start with IsNew true and Removed false.
        /// </summary>
        public GenericSequence()
        {
        }

        /// <summary>
        /// Sets only the content; Sequence keeps its default until assigned.
        /// </summary>
        public GenericSequence(U value)
        {
            Content = value;
        }
    }


}
