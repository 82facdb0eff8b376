namespace Consumer.ServiceAbstractions.Services.All;

/// <summary>
/// Mesa is zero, so an unset value of this type reads as Mesa.
/// </summary>
public enum OpcoesSenha
{
    Mesa = 0,
    Comanda = 1,

    // Nome que os callers usam.
    ConfigMesa = Mesa
}
