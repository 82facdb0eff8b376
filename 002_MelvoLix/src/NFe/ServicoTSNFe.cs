namespace MelvoLix.NFe
{
using System;
using System.Threading.Tasks;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using MelvoLix.Commom;
using MelvoLix.NFe;

/// <summary>
/// Each operation catches all exceptions and returns a failure result instead of throwing, so
/// callers must check the result.
/// </summary>
public class ServicoTSNFe : ServicoTSBase
{
public ServicoTSNFe(ILogger logger)
: base(logger)
{
}

/// <summary>
/// Efetua o envio de uma NFe ou NFCe.
/// </summary>
public async Task<SingleResponse<string>> EnviarAsync(AmbienteNFe ambiente, DadosEnvioNFe dados)
{
SingleResponse<string> resultado = null;

// The request is logged only after it fails, while the other operations log before sending.
var url = ambiente.UrlEnviar;
var form = dados.RetornarConteudoForm();

// The pairs are rendered as text only so they can be logged if the send fails.
var conteudoArquivo = form.ToStringNewLines();

try
{
var httpServico = new ServicoHttp();
var resposta = await httpServico.EnviarPostAsync(ambiente.Autorizacao, url, form);

resultado = new SingleResponse<string>
{
Model = resposta
};
}
catch (Exception err)
{
Logger?.WriteError(err, "Erro ao enviar");

RegistrarSolicitacao("EnviarAsync", ambiente.Autorizacao, url, conteudoArquivo);
resultado = new SingleResponse<string>(false, $"Ocorreu um problema durante o envio: {err.GetInnerMostExceptionMessage()}");
}

return resultado;
}

/// <summary>
/// Efetua a consulta do XML da NFe. Esta consulta é limitada a 2.000 registros, para consultas maiores utilize o método de consulta local
/// </summary>
public async Task<SingleResponse<string>> ConsultarAsync(AmbienteNFe ambiente, DadosConsultaNFe dados)
{
SingleResponse<string> resultado = null;

// The query string is appended to the base URL as it is, so that URL must not already have a
// query.
var url = $"{ambiente.UrlConsultar}?{dados.RetornarQueryString()}";

RegistrarSolicitacao("ConsultarAsync", ambiente.Autorizacao, url);

try
{
var httpServico = new ServicoHttp();
var resposta = await httpServico.EnviarGetAsync(ambiente.Autorizacao, url);

resultado = new SingleResponse<string>
{
Message = "Consulta realizada",
Model = resposta
};
}
catch (Exception err)
{
Logger?.WriteError(err, "Erro ao consultar");

resultado = new SingleResponse<string>(false, $"Ocorreu um erro ao realizar a consulta: {err.GetInnerMostExceptionMessage()}");
}

return resultado;
}

/// <summary>
/// Efetua a requisição de impressão ou URL de impressão do documento fiscal.
/// </summary>
public async Task<RetornoImpressaoNFe> ImprimirAsync(AmbienteNFe ambiente, DadosImpressaoNFe dados)
{
RetornoImpressaoNFe resultado = null;

var url = $"{ambiente.UrlImprimir}?{dados.RetornarQueryString()}";

RegistrarSolicitacao("ImprimirAsync", ambiente.Autorizacao, url);

try
{
var httpServico = new ServicoHttp();
var resposta = await httpServico.EnviarGetAsync(ambiente.Autorizacao, url);

resultado = new RetornoImpressaoNFe();
// TratarRetorno decides Sucesso from the reply, so a completed HTTP call can still give Sucesso
// false.
resultado.TratarRetorno(resposta);
}
catch (Exception err)
{
Logger?.WriteError(err, "Erro ao imprimir");

// On an exception the message is fixed, and the exception text and type name go into
// MensagemOriginal and TipoErro.
resultado = new RetornoImpressaoNFe
{
Sucesso = false,
Mensagem = "Ocorreu um problema durante a impressão.",
MensagemOriginal = err.Message,
TipoErro = err.GetType().Name
};
}

return resultado;
}

/// <summary>
/// Efetua o envio do cancelamento de um documento fiscal.
/// [Importante] Este método só funcionará caso o acesso feito seja assinado (primeira fábrica do tipo de ambiente).
/// </summary>
public async Task<RetornoCancelamentoNFe> CancelarAsync(AmbienteNFe ambiente, DadosCancelamentoNFe dados)
{
RetornoCancelamentoNFe resultado = null;

var url = ambiente.UrlCancelar;
var form = dados.RetornarConteudoForm();
var conteudoArquivo = form.ToStringNewLines();

RegistrarSolicitacao("CancelarAsync", ambiente.Autorizacao, url, conteudoArquivo);

try
{
var httpServico = new ServicoHttp();
var resposta = await httpServico.EnviarPostAsync(ambiente.Autorizacao, url, form);

resultado = new RetornoCancelamentoNFe();
resultado.TratarRetorno(resposta);
}
catch (Exception err)
{
Logger?.WriteError(err, "Erro ao cancelar");

resultado = new RetornoCancelamentoNFe
{
Sucesso = false,
Mensagem = "Ocorreu um problema durante o cancelamento.",
MensagemOriginal = err.Message,
TipoErro = err.GetType().Name
};
}

return resultado;
}

/// <summary>
/// Efetua o envio de uma resolução de um documento fiscal emitido com erro de comunicação por exemplo
/// que não possuir um resultado de autorização ou rejeição junto a SEFAZ.
/// </summary>
public async Task<RetornoResolucaoNFe> ResolverAsync(AmbienteNFe ambiente, DadosResolucaoNFe dados)
{
RetornoResolucaoNFe resultado = null;

var url = ambiente.UrlResolver;
var form = dados.RetornarConteudoForm();
var conteudoArquivo = form.ToStringNewLines();

RegistrarSolicitacao("ResolverAsync", ambiente.Autorizacao, url, conteudoArquivo);

try
{
var httpServico = new ServicoHttp();
var resposta = await httpServico.EnviarPostAsync(ambiente.Autorizacao, url, form);

resultado = new RetornoResolucaoNFe();
resultado.TratarRetorno(resposta);
}
catch (Exception err)
{
Logger?.WriteError(err, "Erro ao resolver");

resultado = new RetornoResolucaoNFe
{
Sucesso = false,
Mensagem = "Ocorreu um problema durente a resolução.",
MensagemOriginal = err.Message,
TipoErro = err.GetType().Name
};
}

return resultado;
}

/// <summary>
/// Efetua uma requisição para atualizar os campos/comandos do sistema.
/// </summary>
public async Task<ExecutionResponse> ConfigurarAsync(AmbienteNFe ambiente, DadosModoNFe dados)
{
ExecutionResponse resultado = null;

var url = $"{ambiente.UrlModo}?{dados.RetornarQueryString()}";

RegistrarSolicitacao("ConfigurarAsync", ambiente.Autorizacao, url);

try
{
var httpServico = new ServicoHttp();
var resposta = await httpServico.EnviarGetAsync(ambiente.Autorizacao, url);

// The raw reply text is returned as the message with success set, without any parsing.
resultado = new ExecutionResponse(true, resposta);
}
catch (Exception err)
{
Logger?.WriteError(err, "Erro ao configurar");

resultado = new ExecutionResponse(false, $"Ocorreu um problema durente a configuração: {err.GetInnerMostExceptionMessage()}");
}

return resultado;
}
}
}
