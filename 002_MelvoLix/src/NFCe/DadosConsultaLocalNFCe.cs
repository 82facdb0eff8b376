namespace MelvoLix.NFCe
{
using System.Collections.Generic;

/// <summary>
/// Estrutura de consulta usada para buscas locais que exigem uma configuração não disponível na estrutura base de consulta.
/// </summary>
public class DadosConsultaLocalNFCe : DadosConsultaNFCe
{
/// <summary>
/// Define se a consulta será em tabelas locais NFe/NFCe Ativas ou Inativas
/// </summary>
public bool Offline { get; set; }

/// <summary>
/// Parâmetros adicionais. (ex: cnpjEmit, grupo, diasNotas(valor significa 30 dias a partir do dia atual))
/// </summary>
public List<KeyValuePair<string, string>> Parametros { get; set; } = new List<KeyValuePair<string, string>>();
}
}
