namespace MelvoLix.NFCe
{
using System.Collections.Generic;

/// <summary>
/// Estrutura base de consulta dos documentos fiscais eletrônicos NFe e NFCe.
/// </summary>
public abstract class DadosConsultaNFCe
{
/// <summary>
/// Ordenação para ser aplicada na busca para ser aplicada na busca. (ex: "chaveNFe=ASC,cstatus=DESC")
/// </summary>
public string Ordem { get; set; }

/// <summary>
/// Campos que devem ser retornados da consulta
/// </summary>
public List<string> Campos { get; set; } = new List<string>();

/// <summary>
/// Filtro usado para buscar os registros. (ex: "chave=9999999,9999999;serie=1")
/// </summary>
public List<KeyValuePair<string, string>> Filtro { get; set; } = new List<KeyValuePair<string, string>>();
}
}
