namespace Consumer.ServiceAbstractions.Commom
{
    public enum TiposItemFilho
    {
        Todos,
        NaoComplemento,
        Complemento
    }
}
