namespace MelvoLix.NFCe
{
/// <summary>
/// Estrutura de consulta onlin (direto do ERP) usada para buscas limitadas a 2.000 registros.
/// </summary>
public class DadosConsultaOnlineNFCe : DadosConsultaNFCe
{
/// <summary>
/// Only the online query carries Grupo and Cnpj; the local query passes similar values through
/// Parametros.
/// </summary>
public string Grupo { get; set; }

public string Cnpj { get; set; }
}
}
