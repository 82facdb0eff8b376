/*
 * Builds sample NFe requests and, for printing and cancelling, sends them through ServicoTSNFe in
 * the homologation environment. Each Testar method picks an environment with
 * FactoryNFe.Selecionar, sets its Autorizacao from ObterAutorizacao, fills a request object, and
 * creates the service with a null logger. TestarImprimir and TestarCancelar block on the async
 * call and return its result. NotificarSolicitacao turns request details into text with the
 * authorization masked and writes it to a local file.
 */
namespace MelvoLix.NFe
{
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Commom;
using Consumer.CommonObjects.Responses;
using NFCe;
using CALVONO.Common;
using CALVONO.Common.Fiscal;
using CALVONO.Common.Modelos;
using MelvoLix;
using MelvoLix.Commom.NFeNFCe;
using MelvoLix.NFe;

/// <summary>
/// Classe usada apenas para fins de teste de envio e consulta (focado apenas na NFe no momento).
/// </summary>
public class TesteNFe
{

/// <summary>
/// Picks the credential by environment. Production fills the user and password here, while
/// homologation takes the test credential from FactoryFiscal. The chosen credential then produces
/// the authorization string.
/// </summary>
public string ObterAutorizacao(TiposAmbiente tipoAmbiente)
{
var credencial = new Credencial();

switch (tipoAmbiente)
{
case TiposAmbiente.Producao:
credencial.Usuario = "<usuario>";
credencial.Senha = "<senha>";
break;
case TiposAmbiente.Homologacao:
// This replaces the whole Credencial object instead of setting its fields.
credencial = FactoryFiscal.ObterAutorizacaoTeste();
break;
}

return credencial.ObterAutorizacao();
}

public SingleResponse<RetornoEnvioNFe> TestarEnvio()
{
var geradorTx2 = new GeradorTx2NFeNFCe();
// cNF_B03 comes from Random.Next(1, 99999999), whose upper bound is exclusive, so it lies in 1 to
// 99999998. The note totals match the single item and the payments: vProd_W07 and vNF_W16 are both
// 0.02.
var conteudo = new ConteudoEmissao()
{
versao_A02 = "4.00",
Id_A03 = 0,
cUF_B02 = 41,
cNF_B03 = new Random().Next(1, 99999999),
natOp_B04 = "VENDA DE MERCADORIA ADQ.DE TERCEIRO -PF E PJ NAO CONTRIBUI",
mod_B06 = 55,
serie_B07 = 334,

dhEmi_B09 = DateTimeOffset.Now,
dhSaiEnt_B10 = DateTimeOffset.Now,

tpNF_B11 = TiposOperacao.Saida,
idDest_B11a = IdentificadoresLocalDestinoOperacao.OperacaoInterna,
cMunFG_B12 = 4115200,
tpImp_B21 = FormatosImpressaoDanfe.NormalRetrato,
tpEmis_B22 = (byte)1,
cDV_B23 = 0,
tpAmb_B24 = TiposAmbiente.Homologacao,
finNFe_B25 = FinalidadesEmissao.NFeNormal,
indFinal_B25a = IndicaresOperacaoConsumidor.Normal,
indPres_B25b = IndicadoresPresenca.OperacaoPresencial,
procEmi_B26 = (byte)0,
verProc_B27 = "11",
BlocoC = new NFeBlocoCEmitente
{
CNPJ_C02 = "08187168000160",
xNome_C03 = "TECNOSPEED NOME",
xFant_C04 = "TECNOSPEED FANT.",
xLgr_C06 = "RUA DO POVO",
nro_C07 = "711",
xBairro_C09 = "jardim teste",
cMun_C10 = 4115200,
xMun_C11 = "MARINGA",
UF_C12 = "PR",
CEP_C13 = "79415000",
cPais_C14 = 1058,
xPais_C15 = "BRASIL",
fone_C16 = "4432222222",
IE_C17 = "9044016688",
CRT_C21 = RegimesTributarios.SimplesNacionalEExcessoDeSublimite
},

BlocoE = new NFeBlocoEDestinatario
{
TipoDocumentoDestinatario = TiposDocumentoDestinatario.Nenhum_2,
CNPJ_E02 = "10465424000185",
xNome_E04 = "NF-E EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL",
indIEDest_E16a = 1,
IE_E17 = "257036006115",
email_E19 = null,

EnderecoDestinatario = new NFeBlocoEEnderDest
{
xLgr_E06 = "RUA DO CENTRO",
nro_E07 = "897",
xBairro_E09 = "CENTRAL",
cMun_E10 = 3550308,
xMun_E11 = "sao paulo",
UF_E12 = "SP",
CEP_E13 = "87500000",
cPais_E14 = 1058,
xPais_E15 = "BRASIL",
fone_E16 = "445555555"
}
},

vBC_W03 = 0.02m,
vICMS_W04 = 0.01m,
vICMSDeson_W04a = 0.00m,
vFCP_W04h = 0.00m,
vBCST_W05 = 0.00m,
vST_W06 = 0.00m,
vFCPST_W06a = 0.00m,
vFCPSTRet_W06b = 0.00m,
vProd_W07 = 0.02m,
vFrete_W08 = 0.00m,
vSeg_W09 = 0.00m,
vDesc_W10 = 0.00m,
vII_W11 = 0.00m,
vIPI_W12 = 0.00m,
vIPIDevol_W12a = 0.00m,
vPIS_W13 = 0.00m,
vCOFINS_W14 = 0.01m,
vOutro_W15 = 0.00m,
vNF_W16 = 0.02m,
};

// The transporter fields copy values from BlocoC, so they must be set after the object initializer
// has created that block.
conteudo.modFrete_X02 = ModalidadesFrete.PorContaDestinatario;

//chaves para preenchimento do lblXosTransp_X03 = Transportadora na Nota
conteudo.CNPJ_X04 = conteudo.BlocoC.CNPJ_C02; //campo CNPJ
conteudo.xNome_X06 = conteudo.BlocoC.xNome_C03; //campo Nome
conteudo.IE_X07 = conteudo.BlocoC.IE_C17; //campo IE
conteudo.xEnder_X08 = conteudo.BlocoC.xLgr_C06;
conteudo.xMun_X09 = conteudo.BlocoC.xMun_C11;
conteudo.UF_X10 = conteudo.BlocoC.UF_C12;

// vProd_I11 is qCom_I10 times vUnCom_I10a, here 2 × 0.0100 = 0.02, which equals the note's
// vProd_W07.
conteudo.ListaItens.Add(new ConteudoEmissaoItem()
{
nItem_H02 = 1,
cProd_I02 = "0999",
cEAN_I03 = null,
xProd_I04 = "MELAO",
NCM_I05 = "11081200",
EXTIPI_I06 = "00",
CEST_I05c = "0123456",
CFOP_I08 = 6102,
uCom_I09 = "CX",
qCom_I10 = 2,
vUnCom_I10a = 0.0100m,
vProd_I11 = 0.02m,
cEANTrib_I12 = null,
uTrib_I13 = "CX",
qTrib_I14 = 2,
vUnTrib_I14a = 0.0100m,
indTot_I17b = 1,

orig_N11 = 0,
CST_N12 = "00",
modBC_N13 = 0,
vBC_N15 = 0.02m,
pICMS_N16 = 12.00m,
vICMS_N17 = 0.01m,

CST_Q06 = "01",
vBC_Q07 = 0.02m,
pPIS_Q08 = 1.65m,
vPIS_Q09 = 0.00m,

CST_S06 = "01",
vBC_S07 = 0.02m,
pCOFINS_S08 = 7.6m,
vCOFINS_S11 = 0.01m,

//Rastro do produto
nLote_I81 = 123,
qLote_I82 = 5565000.00m,
dFab_I83 = DateTime.Parse("2017-07-23"),
dVal_I84 = DateTime.Parse("2018-07-23")
});

// There are two payments of 0.01 each, a card payment and a plain one, and together they make up
// vNF_W16 of 0.02.
conteudo.ListaPagamentos.Add(new ConteudoEmissaoPagamento()
{
ComCartao = true,
tPag_YA02 = 3,
vPag_YA03 = 0.01m,
tpIntegra_YA04a = 1,
CNPJ_YA05 = "57748734000170",
tBand_YA06 = 6,
cAut_YA07 = "12345"
});

conteudo.ListaPagamentos.Add(new ConteudoEmissaoPagamento()
{
tPag_YA02 = 1,
vPag_YA03 = 0.01m
});

// Validation runs on the finished content before it is handed to the generator.
conteudo.AutoValidar();
geradorTx2.Conteudo = conteudo;

var tipoAmbiente = TiposAmbiente.Homologacao; // veja onde é montado se deseja usar Produção ou Homologacao
var ambiente = FactoryNFe.Selecionar(tipoAmbiente);
ambiente.Autorizacao = ObterAutorizacao(tipoAmbiente);

var dados = new DadosEnvioNFe();
dados.Grupo = "edoc";
dados.Cnpj = "08187168000160";
// The TX2 text is sent as the "Arquivo" form field by RetornarConteudoForm for DadosEnvioNFe.
dados.ConteudoTx2 = geradorTx2.ConverterParaTx2(false);

var servico = new ServicoTSNFe(null);

return null;
}

public RetornoConsulta TestarConsultar(string chave)
{
var tipoAmbiente = TiposAmbiente.Homologacao; // veja onde é montado se deseja usar Produção ou Homologacao
var ambiente = FactoryNFe.Selecionar(tipoAmbiente);
ambiente.Autorizacao = ObterAutorizacao(tipoAmbiente);

// In RetornarQueryString the Campos list below is joined as "handle,nnf,situacao" and Origem is
// sent as an int. Visao is never set here, so no "Visao" pair is added.
var dados = new DadosConsultaNFe();
dados.Grupo = "edoc";
dados.Cnpj = "08187168000160";
dados.Filtro = new List<KeyValuePair<string, string>>
{
new KeyValuePair<string, string>("chave", chave)
};

dados.Campos = new List<string>
{
"handle",
"nnf",
"situacao"
};

dados.Ordem = "";
dados.Origem = (int)OrigensTabelas.NFeNFCe;

var servico = new ServicoTSNFe(null);

return null;
}

public RetornoImpressaoNFe TestarImprimir(string chave)
{
var tipoAmbiente = TiposAmbiente.Homologacao;
var ambiente = FactoryNFe.Selecionar(tipoAmbiente);
ambiente.Autorizacao = ObterAutorizacao(tipoAmbiente);

// UrlDownloadPdf travels as the byte value of "Url". RetornoImpressaoNFe fills UrlArquivo only
// when the reply splits into exactly one value.
var dados = new DadosImpressaoNFe
{
Grupo = "edoc",
Cnpj = "08187168000160",
ChaveNota = chave,
Url = TiposRetornoImpressao.UrlDownloadPdf
};

var servico = new MelvoLix.NFe.ServicoTSNFe(null);

RetornoImpressaoNFe resultado = null;
// Wait blocks this thread until ImprimirAsync ends. Because the call starts on a thread-pool
// thread, its await does not try to resume on the blocked caller's context. ImprimirAsync catches
// errors from the HTTP call and the reply parsing, so those come back as a failed
// RetornoImpressaoNFe rather than as an exception from Wait.
Task.Run(async () =>
{
resultado = await servico.ImprimirAsync(ambiente, dados);
}).Wait();

return resultado;
}

public RetornoCancelamentoNFe TestarCancelar(string chave)
{
var tipoAmbiente = TiposAmbiente.Homologacao;
var ambiente = FactoryNFe.Selecionar(tipoAmbiente);
ambiente.Autorizacao = ObterAutorizacao(tipoAmbiente);

var dados = new DadosCancelamentoNFe
{
Grupo = "edoc",
Cnpj = "08187168000160",
ChaveNota = chave,
Justificativa = "Teste de emissão",
};

var servico = new MelvoLix.NFe.ServicoTSNFe(null);

RetornoCancelamentoNFe resultado = null;
// This follows the same blocking pattern. Before posting, CancelarAsync records the form contents
// through RegistrarSolicitacao.
Task.Run(async () =>
{
resultado = await servico.CancelarAsync(ambiente, dados);
}).Wait();

return resultado;
}

/// <summary>
/// The authorization is written only as "***", so the credential itself never reaches the file.
/// File.WriteAllText replaces the file's contents on each call, so only the latest request is kept.
/// </summary>
private void NotificarSolicitacao(object sender, ConteudoSolicicaoEventArgs e)
{
var sb = new StringBuilder();
sb.AppendLine($"Origem:{e.Origem}");
sb.AppendLine($"Url:{e.Url}");
sb.AppendLine("Autorizacao:***");
sb.AppendLine($"Dados:");
sb.AppendLine(e.Dados);

var conteudo = sb.ToString();
var arquivo = "c:\\temp\\log-nfe.txt";
File.WriteAllText(arquivo, conteudo);
}
}
}
