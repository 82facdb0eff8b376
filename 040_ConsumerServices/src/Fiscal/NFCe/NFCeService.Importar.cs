using CALVONO.Consumer.Data.Entities;
using TS.Componente.Fiscal;
using TS.Componente.Fiscal.NFCe;
using NFEng = MelvoLix.NFe;
using NFCeEng = MelvoLix.NFCe;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Progress;
using Consumer.CommonObjects.Responses;
using Consumer.Services.Fiscal.Info;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Common.Fiscal;
using MelvoLix;
using MelvoLix.Commom;
using MelvoLix.NFe;
using MelvoLix.NFCe;
using Consumer.ServiceAbstractions.Services.Fiscal;
using Consumer.ServiceAbstractions.Services.Fiscal.NFConfigModels;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Consumer.Providers.Application;
using System.Security.AccessControl;
using System.Security.Cryptography;

namespace Consumer.Services.Fiscal.NFCe
{
	public partial class NFCeService
	{
#if false // Another version of ImportarNotaOnlineAsync, on members this service does not hold; the one in NFCeService.ImportarOnlineENotasEmitir.cs builds and is the one used.
		/// <summary>
		/// Imports a sale into the platform or the local component. Before importing it checks that
		/// the order exists, is not cancelled (status 5) and has a nonzero total, and marks the job
		/// as processing.
		/// </summary>
		public async Task<IExecutionResponse> ImportarNotaOnlineAsync(MelvoLix.ParametroServicoTecnoSpeed paramServico, ImportacaoParametroNFCe paramImprtacao)
		{
			IExecutionResponse ret;

			try
			{
				// Encontra o pedido e cria a estrutura para emissão da NFCe
				var transacao = String.Format("{0}-{1}-{2}", paramImprtacao.CodigoEstacao, paramImprtacao.InfoImportacao.NumeroCaixa, 
													paramImprtacao.InfoImportacao.CodigoTransacao);

				// The next number comes from paramServico.NNF and is passed again to the actual
				// import below.
				var responseconteudo = srvConteudo.GerarConteudoNFCeImportacao(paramImprtacao.InfoImportacao, paramServico.NNF);
				if (!responseconteudo.Success)
					return responseconteudo;

				var conteudo  = responseconteudo.Model;

				var pedido = Db.PEDIDOS.Include(p => p.NFCE).FirstOrDefault(p => p.Codigo == (int)conteudo.ConteudoModelo.CodigoInterno);

				if (pedido == null)
					return new ExecutionResponse(SeverityEnum.Warning, "Não foi possível localizar o pedido referente a esta nota.");

				if(pedido.StatusPedido == 5)
					return new ExecutionResponse(SeverityEnum.Warning, "O pedido referente a esta nota está cancelado.");

				if (pedido.ValorFinal == 0)
					return new ExecutionResponse(SeverityEnum.Warning, "Não é possível emitir uma NFe ou NFCe sem itens válidos no pedido.");

				// Atualiza o status da tarefa para processando

				AtualizacaoParametroNFCe atualizacao = new AtualizacaoParametroNFCe()
				{
					CodigoNFCe = pedido.NFCE.CODIGO,
					Situacao = "PROCESSANDO",
					Mensagem = "Gerando nota no sistema, aguarde...",
				};

				atualizacao.CodigoUsuario = paramImprtacao.IdUsuario;
				atualizacao.CodigoEstacao = paramImprtacao.CodigoEstacao;
				// The job is marked as processing before the contingency check, so a failure after
				// this point leaves the job in that state unless AtualizarSituacao runs.
				srvEstacaoPedente.AtualizarJob(EstacaoPedenteFactory.CriarImportarNota(atualizacao));

				var processocontingencia = srvConfigTecno.VerificarContingencia(paramServico.CodigoEstacao);
				if (!processocontingencia.Success)
					return processocontingencia;

				// Stored in a service field that is read later in the import flow.
				tipocontingencia = processocontingencia.Model.Tipo;

				// The null check here is on the service field paramSrvCompoTS, not a parameter. A
				// null value selects the platform path.
				if (paramSrvCompoTS == null)
				{
					// The signer validation setting is updated only when one is given, and it must
					// succeed before the import is attempted.
					if (!(paramServico.ValidarSignatario is null))
					{
						// Atualizando a validacao do signatario para a importacao de NFCe 
						var response = await AtualizarValidacaoSignatarioAsync(paramServico.ValidarSignatario, paramServico.Grupo, paramServico.Cnpj);
						if(!response.Success)
							return response;
					}

					// Importa a nota na plataforma
					var responseimportacao = await ImportarNotaOnlineAsync(paramServico, paramServico.NNF, conteudo);

					// Verifica se a importação foi feita com sucesso
					ret = await AtualizarSituacao(null, pedido, responseimportacao, paramImprtacao.CodigoUsuario);
				}
				else
				{
					var respImportacao = ImportarNotaViaComponente(paramSrvCompoTS, paramServico, paramServico.NNF, conteudo);
					ret = await AtualizarSituacao(null, pedido, respImportacao, paramImprtacao.CodigoUsuario);
				}
			}
			catch (Exception ex)
			{
				ret = new ExecutionResponse(ex, ex.GetInnerMostExceptionMessage());
			}

			return ret;
		}
#endif

		/// <summary>
		/// Refreshes a stored note's situation from the platform, looking it up by access key. Any
		/// error is returned as a failed response rather than thrown.
		/// </summary>
		public async Task<IExecutionResponse> AtualizarSituacaoOnlineAsync(ParametroServicoTecnoSpeed paramServico, AtualizacaoParametroNFCe paramAtualizacao)
		{
			var recomposicao = new ResultadoProcessamentoNota();
			IExecutionResponse response;

			DadosNFViewModel registro = null;

			try
			{
				var respnfce = this.SelecionarNFCe(paramAtualizacao.CodigoNFCe);
				if (!respnfce.Success)
					return respnfce.ToExecutionResponse();

				var nfce = respnfce.Model;

				// Consulta a nota na plataforma
				var consulta = new ConsultaParametroNFCe();
				consulta.Campos.AddRange(MelvoLix.Commom.CamposNF.SelecionarCamposConsulta(modeloDocumentoFiscal));
				consulta.Filtros.Add(new KeyValuePair<string, string>("chave", nfce.CHAVEACESSO));
				
				var respconsulta = await this.ConsultarNotaOnlineAsync(paramServico, consulta);
				if (!respconsulta.Success)
				{
					// The raw platform message is logged before the failure is returned.
					Logger?.WriteInfo("Retorno: " + respconsulta.Model.MensagemOriginal);
					return respconsulta.ToExecutionResponse();
				}

				// If the query returns no records this counts as an error, even though the query
				// itself succeeded.
				registro = respconsulta.Model.Itens.FirstOrDefault();
				if (registro is null)
					throw new Exception("Nenhuma nota localizada para importação.");
				
				// Objeto de retorno
				response = this.AtualizarSituacao(nfce, registro.Situacao);
			}
			catch(ResponseException rex)
			{
				Logger?.WriteError(rex.Message);
				response = new ExecutionResponse(rex);
			}
			catch(Exception ex)
			{
				Logger?.WriteError(ex, "General");
				response = new ExecutionResponse(ex, "Erro ao atualizar situação: " + ex.GetInnerMostExceptionMessage());
			}

			return response;
		}

		/// <summary>
		/// Sends an XML file to the platform for import and writes the outcome to the general log
		/// with code 0. An exception skips that log entry and returns a failed response.
		/// </summary>
		public async Task<ExecutionResponse> ImportarXMLSaaSAsync(ParametroServicoTecnoSpeed paramServico, ImportacaoXmlParametroNFCe paramImportacao)
		{
			ExecutionResponse ret = null;
			string mensagem = null;

			try
			{
				var ambiente = FactoryNFCe.SelecionarAmbienteOnline(paramServico.TipoAmbiente, modeloDocumentoFiscal);
				ambiente.Autorizacao = paramServico.ObterAutorizacao();

				var dados = new DadosImportacaoXMLNFCe()
				{
					Grupo = paramServico.Grupo,
					Cnpj = paramServico.Cnpj,
					Arquivo = paramImportacao.ConteudoArquivo
				};

				var servico = new MelvoLix.NFCe.ServicoTSNFCe(Logger);
				ret = await servico.ImportarXmlAsync(ambiente, dados);

				if (ret.Success)
					mensagem = ret.Message;
				else
					mensagem = ret.ErrorMessage;

				srvLogGeral.Salvar("ImportarXMLSaaSAsync", 0, mensagem, paramImportacao.CodigoUsuario);
			}
			catch (ResponseException rex)
			{
				Logger?.WriteError(rex.Message);
				mensagem = rex.Message;
				ret = new ExecutionResponse(rex);
			}
			catch (Exception ex)
			{
				Logger?.WriteError(ex, "General");
				mensagem = "Não foi possível importar o XML: " + ex.GetInnerMostExceptionMessage();
				ret = new ExecutionResponse(ex, mensagem);
			}

			return ret;
		}
	}
}
