using System;

namespace CALVONO.Common
{
    /// <summary>
    /// Par chave e descrição para exibição em listas.
    /// </summary>
    [Serializable]
    public class ItemExibicao<T>
    {
        public T Chave { get; set; }
        public string Descricao { get; set; }
    }

    [Serializable]
    public class ItemExibicaoInt32 : ItemExibicao<int>
    {
    }
}
