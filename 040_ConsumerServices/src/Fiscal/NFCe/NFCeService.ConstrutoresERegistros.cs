/*
 * Reads and updates NFC-e fiscal note records and related rows through one shared database
 * context. Inicializar creates the helper services over that same context and loads the
 * configuration fields that the other methods read, so it has to run first. The other methods look
 * up notes, delete a note along with its dependent rows, record a new status parsed from a query
 * reply, and send configuration commands to a remote fiscal service. Errors are caught and
 * returned as failed responses, not thrown to the caller.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Progress;
using Consumer.CommonObjects.Responses;
using Consumer.Core.Json;
using Consumer.Utils.Extensions.Logging;
using Newtonsoft.Json;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Common.Fiscal;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using Consumer.Services.Geral;
using Consumer.Services.Pedido;
using Consumer.Services.Fiscal.Info;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using Consumer.Utils.Extensions;
using System.Threading.Tasks;
using System.Xml.Linq;
using MelvoLix;
using MelvoLix.NFCe;

namespace Consumer.Services.Fiscal.NFCe
{
  public partial class NFCeService : ServiceContext, INotifyProgress, INotifyProgress<ProgressData>
  {
    #region Construtores
    public NFCeService(ILogger logger, string connectionString)
      : base(logger, connectionString)
    { }

    public NFCeService(ILogger logger, ConsumerContext context)
      : base(logger, context)
    { }
    #endregion

    #region Métodos Públicos
    /// <summary>
    /// Every helper service gets the same Db, so their tracked changes are saved by the same
    /// SaveChanges calls. CONFIGNFCE is read without tracking because it is only read here, and at
    /// least one row is expected because its fields are dereferenced below.
    /// </summary>
    public override void Inicializar()
    {
      srvDb = new DbService(Logger, Db);
      srvLogGeral = new LogGeralService(Logger, Db);
      srvPedido = new PedidoService(Logger, Db);
      srvConteudo = new ConteudoService(Logger, Db);
      srvEstacao = new EstacaoService(Logger, Db);
      srvInfo = new InfoService(Logger, Db);
      srvSolicitacao = new SolicitacaoService(Logger, Db);

      config = Db.CONFIG.FirstOrDefault();
      configNfce = Db.CONFIGNFCE.AsNoTracking().FirstOrDefault();

      var estacao = srvEstacao.SelecionarOuCadastrar(Helper.NomeEstacao);
      // When the station lookup returns no model, codigoEstacao keeps its current value.
      codigoEstacao = estacao.Model != null ? estacao.Model.CODIGO : codigoEstacao;
      modeloDocumentoFiscal = (ModelosDocumentoFiscal)configNfce.MODELODOCUMENTOFISCAL;

      emiteNFViaComponente = configNfce.EMITENFVIACOMPONENTE == 1;
      srvNeverStop = new NeverStop(DbSetConfigNfceExtensions.RecuperarCaminhoServidor(configNfce));
      parametrosComponenteTS = new ParametrosComponenteTS(Logger, Db);
    }

    /// <summary>
    /// A missing note or a query error comes back as a failed response with a message, never as
    /// null or an exception.
    /// </summary>
    public SingleResponse<NFCE> SelecionarNFCe(long codigoNFCe)
    {
      SingleResponse<NFCE> response = null;

      try
      {
        var entity = Db.NFCE.Where(r => r.CODIGO == codigoNFCe).FirstOrDefault();
        if(entity == null)
        {
          response = new SingleResponse<NFCE>(false, $"Nota fiscal {codigoNFCe} não localizada.");
          return response;
        }

        response = new SingleResponse<NFCE>() { Model = entity };
      }
      catch (Exception ex)
      {
        response = new SingleResponse<NFCE>(false, $"Erro ao consultar a NFCe código {codigoNFCe}: " + ex.GetInnerMostExceptionMessage());
      }
      return response;
    }

    /// <summary>
    /// Returns the query without running it, so the filter runs in the database when the result is
    /// enumerated, and the context must still be open at that point.
    /// </summary>
    public IEnumerable<NFCE> Pesquisar(System.Linq.Expressions.Expression<Func<NFCE, bool>> filtro)
    {
      return Db.NFCE.Where(filtro);
    }

    #endregion

    /// <summary>
    /// Marks the events for deletion, unlinks info requests, clears the order's NOTAEMITIDA if this
    /// was its only note, deletes the note, and commits all of it in one SaveChanges. The general
    /// log is written afterwards, so if logging fails the deletion is already committed and the
    /// caller gets the logging failure.
    /// </summary>
    public IExecutionResponse ExcluirRegistroNota(long codigoNota, ExcluirRegistroNotaParam param)
    {
      IExecutionResponse response = null;
      var mensagem = default(string);
      int codigoPedido = 0;
      try
      {
        var nota = Db.NFCE.Where(r => r.CODIGO == codigoNota).FirstOrDefault();

        if(nota == null)
        {
          response = new CommonObjects.Responses.ExecutionResponse(false, $"Nota {codigoNota} não encontrada!");
          return response;
        }

        // Built while the note is still loaded, then reused for each request's history entry and
        // for the general log.
        string comentario = $"Exclusão NFC-e {nota.NUMERO} Série {nota.SERIE} Situacao {nota.SITUACAONFCE} por {param.Usuario}. Just: '{param.Justificativa}'.";
        // Kept in a local so the order can still be logged after the note entity is deleted.
        codigoPedido = nota.PEDIDO;

        //excluindo relacionamentos........
        foreach (var evento in nota.EVENTONFCE.ToList())
        {
          // Child events are marked for deletion in the same unit of work as the note, so one
          // SaveChanges removes both.
          Db.Entry(evento).State = System.Data.Entity.EntityState.Deleted;
        }
        //solicitação de notas do info
        foreach(var solic in Db.SOLICNFINFO.Where(r => r.CODNFCE == nota.CODIGO).ToList())
        {
          // The request row stays, only its link to this note is removed.
          solic.CODNFCE = null;
          Db.Entry(solic).State = System.Data.Entity.EntityState.Modified;

          //add histórico
          srvSolicitacao.AdicionarHistorico(solic.CODIGO, comentario);
        }

        //Não existe nenhuma outra NFCE no pedido, tem que setar como sem nota emitida
        if (Db.NFCE.Where(r => r.PEDIDO == nota.PEDIDO && r.CODIGO != nota.CODIGO).Count() == 0)
        {
          // Runs only when the count of other notes on the same order is zero, for example an
          // order with this one note.
          var pedido = Db.PEDIDOS.Where(r => r.CODIGO == nota.PEDIDO).FirstOrDefault();
          pedido.NOTAEMITIDA = null;
          Db.Entry(pedido).State = System.Data.Entity.EntityState.Modified;
        }

        //excluíndo nota.......
        mensagem = $"Nota fiscal {nota.NUMERO} Série {nota.SERIE} excluída com sucesso!";
        Db.Entry(nota).State = System.Data.Entity.EntityState.Deleted;
        // This single commit covers the event deletions, request updates, order change and note
        // deletion together.
        Db.SaveChanges();

        response = srvLogGeral.Salvar("Pedido", codigoPedido, comentario, null);
        if (response.Success == false)
          return response;

        response = new CommonObjects.Responses.ExecutionResponse() { Message = mensagem };
      }
      catch (Exception ex)
      {
        response = new CommonObjects.Responses.ExecutionResponse(false, "Erro ao excluir: " + ex.GetInnerMostExceptionMessage());
      }

      Logger?.WriteResponse(response);

      return response;
    }

    /// <summary>
    /// Reads statusConsulta in one of two formats chosen by emiteNFViaComponente: a text reply
    /// handled by RetornoConsultaStatusNota, or XML holding cStat and xMotivo. An unrecognised
    /// status, or one equal to the note's current SITUACAONFCE, returns a failure without recording
    /// anything.
    /// </summary>
    public ExecutionResponse AtualizarSituacao(NFCE nota, string statusConsulta)
    {
      ExecutionResponse response;
      try
      {
        string situacaoAtual;
        SituacoesNFCe? situacaoEmitida;
        if (!emiteNFViaComponente)
        {
          RetornoConsultaStatusNota statusRetornado = new RetornoConsultaStatusNota(statusConsulta);
          situacaoAtual = statusRetornado.Status;
          if (!statusRetornado.Sucesso)
          {
            return new ExecutionResponse(false, statusRetornado.Mensagem);
          }
          situacaoEmitida = MelvoLix.CupomFiscalHelper.VerificarSituacao(statusRetornado.Status);
        }
        else
        {
          var retorno = System.Xml.Linq.XDocument.Parse(statusConsulta);
          Dictionary<string, string> campos= new Dictionary<string, string>();
          // Flattens every element into a map keyed by local name, so a repeated name keeps its
          // last value. A missing cStat or xMotivo throws, and the catch below turns that into a
          // failed response.
          foreach(XElement element in retorno.Descendants())
            campos[element.Name.LocalName] = element.Value;
          situacaoAtual = MelvoLix.CupomFiscalHelper.RetornarSituacaoNF(campos["cStat"], campos["xMotivo"]);
          situacaoEmitida = MelvoLix.CupomFiscalHelper.VerificarSituacao(situacaoAtual);
        }


        if (!situacaoEmitida.HasValue)
        {
          return new ExecutionResponse(false, "Situação " + situacaoAtual + " não identificada.");
        }
        else if (nota.SITUACAONFCE == (int)situacaoEmitida.Value)
        {
          // Rejecting a status that matches the stored one keeps a repeat query from recording the
          // same change twice.
          return new ExecutionResponse(false, string.Format("Situação atual do cupom fiscal é a mesma da operação solicitada ({0}).", situacaoEmitida));
        }

        response = this.RegistrarAtualizacao(nota.CODIGO, situacaoEmitida.Value);
      }
      catch (Exception ex)
      {
        response = new ExecutionResponse(false, "Erro ao atualizar: " + ex.GetInnerMostExceptionMessage());
      }

      Logger?.WriteResponse(response);

      return response;
    }

    /// <summary>
    /// The parameter lines are joined with newlines into a single command string, and the
    /// environment is chosen from the ambient type and the document model set in Inicializar.
    /// </summary>
    public async Task<ExecutionResponse> AtualizarConfiguracaoOnlineAsync(ParametroServicoTecnoSpeed paramServico, ModoParametroNFCe paramModo)
    {
      ExecutionResponse response = null;
      string mensagem = null;
      try
      {
        var comandoOCampo = paramModo.Parametros.ToArray().ToStringNewLines();
        var ambiente = FactoryNFCe.SelecionarAmbienteOnline(paramServico.TipoAmbiente, modeloDocumentoFiscal);
        ambiente.Autorizacao = paramServico.ObterAutorizacao();
        DadosAtualizacaoConfigNFCe dados = new DadosAtualizacaoConfigNFCe()
        {
          Grupo = paramServico.Grupo,
          Cnpj = paramServico.Cnpj,
          ComandoOuCampo = comandoOCampo
        };
        // A failed service response is thrown as ResponseException, so it goes through the same
        // catch and error logging as any other failure.
        var retornoAtualiza = await new ServicoTSNFCe(Logger).AtualizarConfiguracoesSaaSAsync(ambiente, dados);
        if (!retornoAtualiza.Success)
          throw new ResponseException(retornoAtualiza);

        Logger?.WriteInfo("Retorno: " + retornoAtualiza.Model.MensagemOriginal);

        response = new ExecutionResponse() { Message = "Configurações atualizadas com com sucesso!" };
      }
      catch (ResponseException ex)
      {
        mensagem = ex.Message;
        response = new ExecutionResponse(ex);
      }
      catch (System.Exception ex)
      {
        mensagem = "Não foi possível atualizar as configurações: " + ex.GetInnerMostExceptionMessage();
        response = new ExecutionResponse(ex, mensagem);
      }
      finally
      {
        // mensagem is set only inside a catch, so a successful call logs only the info line above.
        if (mensagem != null) { Logger?.WriteError(mensagem); }
      }

      return response;
    }
  }
}
