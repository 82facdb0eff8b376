namespace Consumer.Abstractions.Misc
{
    /// <summary>
    /// Representa os tipos de aÃ§Ãµes causadas em coleÃ§Ãµes relativas a itens selecionados
    /// </summary>
    public enum ListActionTypes
    {
        /// <summary>
        /// Nenhuma aÃ§Ã£o aplicada
        /// </summary>
        None,
        /// <summary>
        /// Incrementa o item selecionado
        /// </summary>
        Increase,
        /// <summary>
        /// Decrementa o item selecionado
        /// </summary>
        Decrease,
        /// <summary>
        /// Cria um registro novo
        /// </summary>
        CreateNew,
        /// <summary>
        /// Cria um novo registro e remove o registro anterior
        /// </summary>
        CreateNewRemovePrevious,
        /// <summary>
        /// Remove o item selecionado da coleÃ§Ã£o
        /// </summary>
        Remove,

        Undefined = None,
        ChangeCurrent = Increase,
        DecreaseCurrent = Decrease,
        AddNewMasterDetail = CreateNew,
        ChangeCloned = CreateNewRemovePrevious,
        Delete = Remove
    }
}
