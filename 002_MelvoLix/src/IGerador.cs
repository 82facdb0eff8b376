/*
 * Contract exposing a list of strings through a getter and a preparation method that takes one
 * flag.
 */
namespace MelvoLix
{
    using System.Collections.Generic;

    public interface IGerador
    {
        List<string> Itens { get; }

        void PrepararItens(bool emiteNFViaComponente);
    }
}
