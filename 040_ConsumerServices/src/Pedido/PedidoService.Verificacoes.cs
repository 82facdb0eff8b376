/*
 * Answers questions about an order's fiscal notes and its readiness for emission or closing.
 * VerificarEmissaoQualquerNota counts NFC-e and NF-e rows for the order in any situation.
 * VerificarEmissaoNotaValida counts only rows in the authorized, contingency or event-registered
 * situations. VerificarDisponibilidadeEmissao and AtualizarSituacaoEmissaoNotaPedido both call
 * VerificarEmissaoNotaValida: the first decides whether emission may be offered, and the second
 * writes the result into PEDIDOS.NOTAEMITIDA. The other methods read and write the recipient
 * document fields, check that an order is still open, and validate items before closing. Every
 * public method catches exceptions and turns them into response objects instead of throwing them
 * to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Net.Http;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using Newtonsoft.Json;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Common.Fiscal;
using CALVONO.Consumer.Data;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Pedido
{
  public partial class PedidoService : ServiceContext
  {
    /// <summary>
    /// The counts are not filtered by situation, so a note in any state makes Model true.
    /// </summary>
    public SingleResponse<bool> VerificarEmissaoQualquerNota(int codigoPedido)
    {
      SingleResponse<bool> result = null;

      int qtdNFCE = 0;
      int qtdNFE = 0;
      string msg = null;
      string tipoNotaEncontrada = null;

      try
      {
        qtdNFCE = Db.NFCE.Where(r => r.PEDIDO == codigoPedido).Count();
        qtdNFE = Db.NFE.Where(r => r.CODIGOPEDIDO == codigoPedido).Count();

        if (qtdNFCE > 0 || qtdNFE > 0)
        {
          // The label is built from whichever types exist. With 2 NFC-e and 1 NF-e it becomes
          // "NFC-e e NF-e". With only NF-e it is just "NF-e", because the " e " separator is added
          // only when the string already has text.
          tipoNotaEncontrada = "";

          if (qtdNFCE > 0)
            tipoNotaEncontrada += "NFC-e";

          if (qtdNFE > 0)
          {
            if (tipoNotaEncontrada != "")
              tipoNotaEncontrada += " e ";
            tipoNotaEncontrada += "NF-e";
          }

          msg = string.Format(PedidoServiceRes.PedidoPossuiNotasEmitidas, codigoPedido, tipoNotaEncontrada);

          // Model is true and the formatted message names the note types that were found.
          result = new SingleResponse<bool>(true, msg) { Model = true };
          return result;
        }

        // No note of either type exists for the order, so Model is false.
        result = new SingleResponse<bool>()
        {
          Message = string.Format(PedidoServiceRes.PedidoNaoPossuiNotaEmitida, codigoPedido),
          Model = false
        };
      }
      catch (Exception x)
      {
        Logger?.WriteError(x, PedidoServiceRes.ErroConsultarNotasPedido);
        // On error Model is left at its default of false, so callers must check Success before
        // trusting Model.
        result = new SingleResponse<bool>(false, string.Format(PedidoServiceRes.ErroNaVerificacaoSituacaoPedido, codigoPedido) + " " + x.GetInnerMostExceptionMessage());
      }

      return result;
    }

    public SingleResponse<bool> VerificarEmissaoNotaValida(int codigoPedido)
    {
      // A note counts as valid only in these situations. The same NFC-e situation codes are also
      // matched against the NF-e CODIGOSITUACAO column. The list holds short? so Contains can
      // compare directly with the nullable columns.
      var situacoesbaixapedido = new List<short?> {
                (short)SituacoesNFCe.Autorizada,           //1
                (short)SituacoesNFCe.EmitidaContingencia, //999
                (short)SituacoesNFCe.EventoRegistrado           //1000
            };

      try
      {

        int qtdNfce = Db.NFCE.Where(r => r.PEDIDO == codigoPedido && situacoesbaixapedido.Contains(r.SITUACAONFCE)).Count();
        int qtdNfe = Db.NFE.Where(r => r.CODIGOPEDIDO == codigoPedido && situacoesbaixapedido.Contains(r.CODIGOSITUACAO)).Count();

        // NFC-e is checked first, so when both kinds exist the message mentions only the NFC-e.
        if (qtdNfce > 0)
          return new SingleResponse<bool> { Message = string.Format(PedidoServiceRes.PedidoPossuiNFCeEmitida, codigoPedido), Model = true };

        if (qtdNfe > 0)
          return new SingleResponse<bool> { Message = string.Format(PedidoServiceRes.PedidoPossuiNFeEmitida, codigoPedido), Model = true };

        return new SingleResponse<bool> { Message = string.Format(PedidoServiceRes.PedidoNaoPossuiNotaFiscalValida, codigoPedido), Model = false };
      }
      catch (Exception x)
      {
        Logger?.WriteException(x);

        // Database or other failures give Success false, together with the innermost exception
        // message.
        return new SingleResponse<bool>(false, string.Format(PedidoServiceRes.ErroNaVerificacaoSituacaoPedido, codigoPedido) + " " + x.GetInnerMostExceptionMessage());
      }
    }

    /// <summary>
    /// Faz as consultas em tela para habilitar / desabilitar a opção de emissão antes de abrir a tela
    /// </summary>
    /// <param name="codigoPedido"></param>
    /// <returns></returns>
    public IExecutionResponse VerificarDisponibilidadeEmissao(int codigoPedido)
    {
      // The guards run in order: the order must exist, must be closed (DATAFECHAMENTO set) and
      // must not already be flagged NOTAEMITIDA. Each failed guard throws RuleValidationException,
      // which the catch below turns into a failure that is not logged.
      IExecutionResponse result = null;
      try
      {
        PEDIDOS pedido = Db.PEDIDOS
          .Where(r => r.CODIGO == codigoPedido)
          .AsNoTracking()
          .FirstOrDefault();

        if (pedido == null)
          throw new RuleValidationException(
            string.Format(PedidoServiceRes.PedidoNaoLocalizado, codigoPedido));

        if (pedido.DATAFECHAMENTO == null)
          throw new RuleValidationException(
            string.Format(PedidoServiceRes.PedidoNaoFinalizado, codigoPedido));

        // A null NOTAEMITIDA, or one that does not convert, reads as false, so emission stays
        // possible.
        if (pedido.NOTAEMITIDA.ToBooleanOrNull().GetValueOrDefault())
          throw new RuleValidationException(
            string.Format(PedidoServiceRes.PedidoPossuiNotaFiscalEmitida, codigoPedido));

        // The flag alone is not relied on; the NFCE and NFE tables are queried as well.
        var rstNotaFiscal = this.VerificarEmissaoNotaValida(codigoPedido);

        if (rstNotaFiscal.Success == false)
          return rstNotaFiscal.ToExecutionResponse();

        // When a valid note exists, the found-note message is returned through ToExecutionResponse
        // instead of the availability message.
        if (rstNotaFiscal.Model == true)
          return rstNotaFiscal.ToExecutionResponse();

        result = new ExecutionResponse(true, string.Format(PedidoServiceRes.PedidoNaoPossuiNotaFiscalEmitida, codigoPedido));
      }
      catch (RuleValidationException vex)
      {
        // Rule violations become a plain failure carrying their message. Only unexpected
        // exceptions are logged.
        result = new ExecutionResponse(false, vex.Message);
      }
      catch (Exception e)
      {
        Logger?.WriteException(e);

        result = new ExecutionResponse(e, PedidoServiceRes.ErroAoVerificarDisponibilidadePedido);
      }

      return result;
    }

    /// <summary>
    /// An order counts as open only when it exists, has no DATAFECHAMENTO and has no DATADELETE.
    /// </summary>
    public SingleResponse<bool> VerificarPedidoAberto(int codigoPedido)
    {
      SingleResponse<bool> result = null;
      try
      {
        PEDIDOS pedido = Db.PEDIDOS
          .Where(r => r.CODIGO == codigoPedido)
          .AsNoTracking()
          .FirstOrDefault();

        if (pedido == null)
          throw new RuleValidationException(
            string.Format(PadraoRes.NaoLocalizado, codigoPedido));

        // Closure is checked before deletion, so an order that is both closed and deleted reports
        // as finalized.
        if (pedido.DATAFECHAMENTO != null)
          throw new RuleValidationException(
            string.Format("Pedido {0} está finalizado.", codigoPedido));

        if (pedido.DATADELETE != null)
          throw new RuleValidationException(
            string.Format("Pedido {0} está excluído.", codigoPedido));

        result = new SingleResponse<bool>
        {
          Model = true
        };
      }
      catch (RuleValidationException vex)
      {
        // A rule failure still returns Success true, with Model false and the reason as the
        // message. A missing, closed or deleted order is therefore a normal answer, and only
        // unexpected errors give Success false.
        result = new SingleResponse<bool>(true, vex.Message);
        result.Model = false;
      }
      catch (Exception e)
      {
        Logger?.WriteError(e, "Erro");
        result = new SingleResponse<bool>(false, PedidoServiceRes.ErroAoVerificarDisponibilidadePedido + " " + e.GetInnerMostExceptionMessage());
      }

      return result;
    }

    /// <summary>
    /// Rotina para atualizar o valor do campo PEDIDOS.NOTAEMITIDA com status de permitido emissão de nota ou não
    /// com base na situação das notas relacionadas ao pedido
    /// Baseia se nas notas emitidas, danfe emitido e emitida em contingência.
    /// </summary>
    /// <param name="codPedido"></param>
    /// <returns>Retorna falha com mensagem caso haja nota emitida, ou SUCCESS caso o pedido permita emissão</returns>
    public IExecutionResponse AtualizarSituacaoEmissaoNotaPedido(int codPedido)
    {
      IExecutionResponse result;
      try
      {
        // If the note check itself fails, its response is returned unchanged and nothing is
        // written.
        var rstNotaFiscal = this.VerificarEmissaoNotaValida(codPedido);
        if (rstNotaFiscal.Success == false)
        {
          return rstNotaFiscal;
        }
        var isEmitida = rstNotaFiscal.Model;

        // The query is tracked, unlike the read-only lookups above, because this entity is
        // modified and saved.
        PEDIDOS pedido = Db.PEDIDOS
                  .Where(r => r.CODIGO == codPedido)
                  .FirstOrDefault();

        Db.RefreshEntity(pedido);


        // A valid note sets the flag to 1. Otherwise the flag is set to null rather than 0, and
        // VerificarDisponibilidadeEmissao reads null as not emitted.
        if (isEmitida)
        {
          pedido.NOTAEMITIDA = 1;
        }
        else
        {
          pedido.NOTAEMITIDA = null;
        }

        Db.Entry(pedido).State = System.Data.Entity.EntityState.Modified;
        Db.SaveChanges();

        // Success is the inverse of the flag: an order with a valid note returns a failure saying
        // its status was updated, while an order without one returns success saying emission is
        // allowed.
        if (pedido.NOTAEMITIDA == 1)
          result = new ExecutionResponse(false, string.Format(PedidoServiceRes.PedidoTeveSeuStatusEmissaoNotaFiscalAtualizado, codPedido));
        else
          result = new ExecutionResponse(true, string.Format(PedidoServiceRes.PedidoPermiteEmissaoNotaFiscal, codPedido));

      }
      catch (RuleValidationException vex)
      {
        result = new ExecutionResponse(vex);
      }
      catch (Exception e)
      {
        Logger?.WriteException(e);

        result = new ExecutionResponse(false, string.Format(PedidoServiceRes.ErroNaVerificacaoSituacaoPedido, codPedido) + " " + e.GetInnerMostExceptionMessage());
      }

      return result;
    }

    public SingleResponse<IdentificacaoNota> SelecionarDocumentos(int codigoPedido)
    {
      SingleResponse<IdentificacaoNota> result;
      try
      {
        // DELIVERY and CONTATOS are loaded eagerly with the order so the delivery type can be read
        // below.
        var pedido = Db.PEDIDOS.Include("DELIVERY").Include("CONTATOS").Where(r => r.CODIGO == codigoPedido).FirstOrDefault();

        var id = new IdentificacaoNota
        {
          IcmsDesonDiminuiValorNF = pedido.ICMSDESONDIMINUIVALORNF
        };

        // EntregaDomicilio is set only for the deliver-to-address type and is otherwise left at
        // its default.
        if (pedido.DELIVERY != null)
          if (pedido.DELIVERY.CODIGOTIPOENTREGA == (int)EntregaTipos.DeliveryEntregarNoEndereco)
            id.EntregaDomicilio = true;
        
        // The stored short is cast back to the enum. When it is null, the type becomes
        // NaoInformado and NumeroDocumento is left unset.
        if (pedido.TIPODOCUMENTODESTINATARIO != null)
        {
          id.TipoDocumento = (TiposDocumentoDestinatario)pedido.TIPODOCUMENTODESTINATARIO.Value;
          id.NumeroDocumento = pedido.NUMERODOCUMENTODESTINATARIO;
        }
        else
          id.TipoDocumento = TiposDocumentoDestinatario.NaoInformado;

        result = new SingleResponse<IdentificacaoNota>(id);
      }
      catch (Exception e)
      {
        Logger?.WriteException(e);

        // Any exception is logged and wrapped in a failed response that carries the exception.
        result = new SingleResponse<IdentificacaoNota>(e);
      }

      return result;
    }

    /// <summary>
    /// This is the write side of SelecionarDocumentos: the enum is stored as a short and the number
    /// is stored as given.
    /// </summary>
    public IExecutionResponse AtualizarDocumentos(int codigoPedido, IdentificacaoNota param)
    {
      // The result starts as a failure and becomes success only after SaveChanges returns.
      IExecutionResponse result = new ExecutionResponse { Success = false };
      try
      {
        var pedido = Db.PEDIDOS.Where(r => r.CODIGO == codigoPedido).FirstOrDefault();

        pedido.TIPODOCUMENTODESTINATARIO = (short)param.TipoDocumento;
        pedido.NUMERODOCUMENTODESTINATARIO = param.NumeroDocumento;

        Db.Entry(pedido).State = EntityState.Modified;
        Db.SaveChanges();

        result.Success = true;
      }
      catch (Exception e)
      {
        Logger?.WriteException(e);

        // The failure message appends the innermost exception message to the resource text.
        result = new ExecutionResponse(false, PedidoServiceRes.ErroSalvarDocumentosPedido + " " + e.GetInnerMostExceptionMessage());
      }

      return result;
    }

    /// <summary>
    /// Gift card items are excluded from every check. All rule failures are collected rather than
    /// stopping at the first one.
    /// </summary>
    public IExecutionResponse ValidarItensPedidoParaFechamento(int codigoPedido)
    {
      IExecutionResponse response;

      var mensagensDeErro = new List<string>();

      try
      {
        // The filtered sequence is deferred, so each Count and Sum below enumerates it again.
        var itensPedido = Db.ITENSPEDIDO
                          .ListarPorPedido(codigoPedido)
                          .Where(i => i.CODIGOITEMPEDIDOTIPO != (int)PedidoItemTipos.GiftCard);

        // Null quantities count as zero. For example, items with quantities 2, null and 0 total 2
        // and pass this check; an order whose only items are gift cards totals 0.
        var totalitenspedido = itensPedido.Count() <= 0 ? 0 : itensPedido.Sum(i => i.QUANTIDADE ?? 0);

        if (totalitenspedido == 0)
          mensagensDeErro.Add(PedidoServiceRes.PedidoComSomaTotalItensIgualZero);

        // A combo fails when none of its children has a null DATADELETE. For example, a combo
        // whose two children are both deleted counts here.
        var combosSemItensFilhos = itensPedido
                                  .Where(i => i.CODIGOITEMPEDIDOTIPO == (int)PedidoItemTipos.Combo &&
                                    i.ITENSPEDIDOFILHOS.Where(f => f.DATADELETE == null).Count() == 0)
                                  .Count();

        if (combosSemItensFilhos > 0)
          mensagensDeErro.Add(PedidoServiceRes.PedidoComCombosSemItens);

        // Fractioned products follow the same rule as combos: at least one child without
        // DATADELETE is required.
        var fracionadosSemItensFilhos = itensPedido
                                        .Where(i => i.CODIGOITEMPEDIDOTIPO == (int)PedidoItemTipos.ProdutoFracionado &&
                                          i.ITENSPEDIDOFILHOS.Where(f => f.DATADELETE == null).Count() == 0)
                                        .Count();

        if (fracionadosSemItensFilhos > 0)
          mensagensDeErro.Add(PedidoServiceRes.PedidoComProdutosFracionadosSemItens);

        if (mensagensDeErro.Count == 0)
          response = new ExecutionResponse();
        else
        {
          // ErrorMessages receives every collected message so the caller can show them all.
          response = new ExecutionResponse(false);
          response.ErrorMessages = mensagensDeErro;
        }
      }
      catch (Exception e)
      {
        // Unlike the other methods, this error path does not log the exception.
        response = new ExecutionResponse(false, PedidoServiceRes.ErroAoChecarItensDoPedido + " " + e.GetInnerMostExceptionMessage());
      }

      return response;
    }

    /// <summary>
    /// Returns true only for a non-empty set of product details when the count of matching active,
    /// non-deleted promotion rows equals the number of details. If those rows belong to different
    /// promotions, their VALORQTDPROMOCIONAL values must all be equal. For example, three details
    /// all in promotion 5 give 3 rows for 3 details, so the result is true. Rows in promotions 5
    /// and 7 with quantities 2 and 3 give false.
    /// </summary>
    private Boolean VerificaAplicabilidadePromocaoItemGratisItemPedidoFracionado(IEnumerable<PRODUTODETALHE> allProdutoDetalheItemFilhos)
    {
      var allProdutoDetalheItemFilhosId = allProdutoDetalheItemFilhos.Select(i => i.CODIGO).ToList();

      if (allProdutoDetalheItemFilhosId != null && allProdutoDetalheItemFilhosId.Count() > 0)
      {
        // Both the promotion link and the promotion itself must be undeleted, and the promotion
        // status must be "Ativa".
        var pd = Db.PROMOCAOPRODUTODETALHE.Where(ppd => allProdutoDetalheItemFilhosId.Contains(ppd.CODIGOPRODUTODETALHE) &&
                                                          ppd.DATADELETE == null &&
                                                          ppd.PROMOCAO.DATADELETE == null &&
                                                          ppd.PROMOCAO.STATUS == "Ativa");

        if (pd.Select(p => p.CODIGOPROMOCAO).AllEqual() == false)
        {
          if (pd.Select(p => p.VALORQTDPROMOCIONAL).AllEqual() == false)
            return false;
        }

        var pdList = pd.ToList();

        // The comparison counts rows, not distinct details. A detail linked to two qualifying
        // promotions adds two rows, so the counts differ and the result is false.
        if (pd?.Count() != allProdutoDetalheItemFilhosId?.Count())
          return false;
      }
      else
        return false;

      return true;
    }
  }
}
