namespace MelvoLix.NFCe
{
/// <summary>
/// Configurações que podem ser aplicadas ao servidor. (por exemplo alterar o número da nota de modo automático ou não)
/// </summary>
public class ConfigNFCe
{
/// <summary>
/// Stored as an int, so the on or off choice is encoded as a number.
/// </summary>
public int NumeroAutomatico { get; set; }
}
}
