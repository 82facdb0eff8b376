/*
 * Lists which child items to pick; the last three names share the values of the first ones.
 */
namespace Consumer.ServiceAbstractions.Commom
{
    public enum TiposItemFilho
    {
        Todos,
        NaoComplemento,
        Complemento,
        /// <summary>
        /// Alias of NaoComplemento (value 1), so SomenteFilhosInterno, Item and NaoComplemento
        /// compare equal.
        /// </summary>
        SomenteFilhosInterno = NaoComplemento,
        SomenteFilhosExterno = Complemento,
        Item = NaoComplemento
    }
}
