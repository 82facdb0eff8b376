/*
 * Stores and manages queue messages in the FILAMENSAGEM table through the Db context inherited
 * from ServiceContext. New messages get a fresh GUID id, the insert time and a withdrawal count of
 * zero, are validated, and are saved with a lower-cased tag. Consumers call VerificarMensagens for
 * ids filtered by queue, tag, withdrawal count and expiry, then call SelecionarMensagem per id,
 * which raises NUMERORETIRADA so that often-taken messages sort later. Other methods delete,
 * expire, reset or adjust the count of a message, or set its observation. Validation failures in
 * InserirMensagem are thrown, while database errors are returned inside response objects.
 */
using Consumer.CommonObjects.Logging;
using Consumer.ServiceAbstractions.Services.Geral;
using Consumer.CommonObjects.Responses;
using Consumer.Services.Geral;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Consumer.Data.Enum;
using Consumer.Resources.Services;
using System.Data.Entity;

namespace Consumer.Services.FilaMensagem
{
    public class FilaMensagemService : ServiceContext
    {
        public FilaMensagemService() : base() { }
        
        public FilaMensagemService(ILogger logger, string connectionString) : base(logger, connectionString) { }
        public FilaMensagemService(ILogger logger, ConsumerContext context) : base(logger, context) { }

        /// <summary>
        /// The local insert time breaks ordering ties in VerificarMensagens, and the zero count
        /// makes a new message sort ahead of ones already withdrawn.
        /// </summary>
        private FILAMENSAGEM CriarMensagem()
        {
            return new FILAMENSAGEM
            {
                ID = Guid.NewGuid().ToString(),
                INSERIDAEM = DateTime.Now,
                NUMERORETIRADA = 0
            };
        }

        public ListResponse<FILAMENSAGEM> Pesquisar(string tag, string text)
        {
            ListResponse<FILAMENSAGEM> ret = null;

            Expression<Func<FILAMENSAGEM, bool>> and = null;

            // With no tag the filter still keeps only rows whose TAG is not null, so the text
            // filter always has a predicate to be combined with.
            if (!string.IsNullOrEmpty(tag))
                and = r => r.TAG.Equals(tag);
            else
                and = r => r.TAG != null;

            if (!string.IsNullOrEmpty(text))
                and = and.And(r => r.MENSAGEM.Contains(text));

            try
            {
                // Rows are read without change tracking and newest first, which suits display but
                // not later edits through the same context.
                var data = Db.FILAMENSAGEM.AsNoTracking().Where(and).OrderByDescending(r => r.INSERIDAEM).ToList();

                ret = new ListResponse<FILAMENSAGEM>(data);
            }
            catch (Exception ex)
            {
                ret = new ListResponse<FILAMENSAGEM>(ex, FilaMensagemServiceRes.ErroAoPesquisarFilaMensagens);
            }
            return ret;

        }

        private ExecutionResponse SalvarMensagem(FILAMENSAGEM modelo)
        {
            ExecutionResponse ret = null;
            try
            {
                if (!string.IsNullOrEmpty(modelo.TAG))
                    modelo.TAG = modelo.TAG.ToLower();

                // Marking the entity Added makes SaveChanges insert it; any database error is
                // caught and returned as a failed response with the innermost exception message.
                Db.Entry(modelo).State = System.Data.Entity.EntityState.Added;
                Db.SaveChanges();                
                ret = new ExecutionResponse(true, FilaMensagemServiceRes.MensagemSalvaComSucesso);
                
            }
            catch (Exception ex)
            {
                ret = new ExecutionResponse(false, ex.GetInnerMostExceptionMessage());                
            }
            return ret;

        }

        /// <summary>
        /// Throws a plain Exception for the first missing field, checked in the order name,
        /// message, tag.
        /// </summary>
        private void ValidarMensagem(FILAMENSAGEM fila)
        {
            if (string.IsNullOrEmpty(fila.NOME))
                throw new Exception(FilaMensagemServiceRes.NecessarioInformarNomeFila);

            if (string.IsNullOrEmpty(fila.MENSAGEM))
                throw new Exception(FilaMensagemServiceRes.NecessarioInformarMensagemFila);

            if (string.IsNullOrEmpty(fila.TAG))
                throw new Exception(FilaMensagemServiceRes.NecessarioInformarTagFila);
        }

        public ExecutionResponse InserirMensagem(string nomeFila, string mensagem, string tag)
        {
            ExecutionResponse ret = null;
            var modelo = CriarMensagem();
            modelo.NOME = nomeFila;
            modelo.MENSAGEM = mensagem;
            // A null tag stays null and then fails validation, which runs outside any try, so
            // missing fields reach the caller as exceptions; only save failures come back as a
            // response, and those are also logged when a logger exists.
            modelo.TAG = tag?.ToLower();

            ValidarMensagem(modelo);

            ret = SalvarMensagem(modelo);

            if (!ret.Success)
                Logger?.WriteResponse(ret);

            return ret;
        }

        public ListResponse<string> VerificarMensagens(VerificacaoMensagensParam param)
        {
            ListResponse<string> ret = null;
            List<string> ids = null;

            // Taken once so the expiry filter compares against a single instant and the elapsed
            // time below covers the whole query.
            var agora = DateTime.Now;

            Expression<Func<FILAMENSAGEM, bool>> where = r => r.ID != null;
            if (param.VerificarExpiracao)
                where = where.And(r => r.EXPIRAEM == null || r.EXPIRAEM > agora);

            if (param.Filas?.Any() == true)                
                where = where.And(r => param.Filas.Contains(r.NOME));

            if (param.Tag != null)
                where = where.And(r => r.TAG.Contains(param.Tag.ToLower()) || r.TAG == param.Tag);

            if (param.NroRetiradas != null)
                where = where.And(r => r.NUMERORETIRADA <= param.NroRetiradas.Value);

            try
            {
                // Untouched and older messages come first, and Take is applied after ordering, so
                // QtdMaxima keeps those first ones.
                IQueryable<FILAMENSAGEM> consulta = Db.FILAMENSAGEM.AsNoTracking().Where(where).OrderBy(r => r.NUMERORETIRADA).ThenBy(r => r.INSERIDAEM);

                if (param.QtdMaxima != null)
                    consulta = consulta.Take(param.QtdMaxima.Value);

                ids = consulta.Select(r => r.ID).ToList();

                if (ids == null)
                    ids = new List<string>();

                ret = new ListResponse<string>(ids);
            }
            catch (Exception ex)
            {
                ret = new ListResponse<string>(ex, FilaMensagemServiceRes.ErroAoVerificarMensagens);
            }

            var delta = DateTime.Now - agora;
            // Only queries slower than three seconds are logged; the timing is taken after the
            // try, so failed queries are timed too.
            if (delta.TotalSeconds > 3)
            {
                Logger?.WriteInfo($"Tempo de consulta da fila (segundos): {delta.TotalSeconds}");
            }

            return ret;
        }

        private SingleResponse<FILAMENSAGEM> SelecionarMensagemInterno(string id)
        {
            SingleResponse<FILAMENSAGEM> ret = null;
            try
            {
                FILAMENSAGEM item = null;

                // This load is tracked, unlike the searches, so the increment below is written
                // back by SaveChanges; the entity is then detached and no longer tracked by the
                // context.
                item = Db.FILAMENSAGEM.FirstOrDefault(r => r.ID == id);
                if (item == null)
                    throw new ResponseException(string.Format(PadraoRes.NaoLocalizado, id));

                // Each selection records one withdrawal; VerificarMensagens uses the count for
                // ordering and for the NroRetiradas limit.
                item.NUMERORETIRADA += 1;
                Db.SaveChanges();
                Db.Entry(item).State = System.Data.Entity.EntityState.Detached;
                Db.SaveChanges();

                ret = new SingleResponse<FILAMENSAGEM>(item);
            }
            catch (Exception ex)
            {
                ret = new SingleResponse<FILAMENSAGEM>(ex, FilaMensagemServiceRes.ErroAoSelecionarMensagem);
            }

            return ret;
        }

        public SingleResponse<MensagemRetorno> SelecionarMensagem(string id)
        {
            SingleResponse<MensagemRetorno> ret = null;
            try
            {
                // An inner failure is rethrown as a ResponseException carrying the inner response,
                // so its message reaches the caller; other exceptions, including ones from
                // conversion, get the generic return error.
                var resp = SelecionarMensagemInterno(id);
                if (!resp.Success)
                    throw new ResponseException(resp);

                ret = FilaMensagemExtensions.ConverterMensagemRetorno(resp.Model);
            }           
            catch (ResponseException ex)
            {
                ret = new SingleResponse<MensagemRetorno>(ex);
            }
            catch (Exception ex)
            {
                ret = new SingleResponse<MensagemRetorno>(ex, FilaMensagemServiceRes.ErroAoRetornarMensagem);
            }

            return ret;
        }

        /// <summary>
        /// With qtd null the count resets to zero; otherwise qtd is added and the result is clamped
        /// at zero, so count 3 with qtd -5 gives 0 and with qtd 2 gives 5. Expiry and observation
        /// are cleared in both cases, so the message can be returned by VerificarMensagens again.
        /// </summary>
        private ExecutionResponse ReiniciarRetirada(string id, int? qtd)
        {
            ExecutionResponse ret = null;
            try
            {
                FILAMENSAGEM item = null;

                item = Db.FILAMENSAGEM.FirstOrDefault(r => r.ID == id);
                if (item == null)
                    throw new ResponseException(string.Format(PadraoRes.NaoLocalizado, id));

                var novoNro = item.NUMERORETIRADA;

                if (qtd != null)
                {
                    novoNro += qtd.Value;

                    if (novoNro < 0)
                        novoNro = 0;
                }
                else
                    novoNro = 0;


                item.NUMERORETIRADA = novoNro;
                item.EXPIRAEM = null;
                item.OBSERVACAO = null;

                Db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                Db.SaveChanges();

                ret = new ExecutionResponse(true, FilaMensagemServiceRes.MensagemExcluidaComSucesso);
            }
            catch (Exception ex)
            {
                ret = new ExecutionResponse(ex, FilaMensagemServiceRes.ErroAoReiniciarMensagem);
            }

            return ret;
        }

        public ExecutionResponse ReiniciarMensagem(string id)
        {
            return ReiniciarRetirada(id, null);
        }

        public ExecutionResponse AlterarRetirada(string id, int qtd)
        {
            return ReiniciarRetirada(id, qtd);
        }

        /// <summary>
        /// Prefers the text from ObterTexto on the converted message; if conversion throws, the raw
        /// MENSAGEM is logged, and a conversion that fails without throwing logs nothing. Logging
        /// never stops the deletion.
        /// </summary>
        private void CriarLogExclusao(FILAMENSAGEM modelo)
        {         
            try
            {
                var resp = FilaMensagemExtensions.ConverterMensagemRetorno(modelo);

                if(resp.Success && resp.Model != null)
                {
                    var textResp = resp.Model.ObterTexto();

                    if (textResp.Success)
                    {
                        Logger?.WriteInfo(textResp.Model);
                    }
                }
            }
            catch (Exception)
            {
                Logger?.WriteInfo(modelo.MENSAGEM);
            }

        }

        private ExecutionResponse ExcluirMensagemInterna(string id, bool criarLog)
        {
            ExecutionResponse ret = null;
            try
            {
                FILAMENSAGEM item = null;

                item = Db.FILAMENSAGEM.FirstOrDefault(r => r.ID == id);
                if (item == null)
                    throw new ResponseException(string.Format(PadraoRes.NaoLocalizado, id));

                // Logging runs before the delete is saved, so the content is recorded even if
                // SaveChanges then fails.
                if (criarLog)
                    CriarLogExclusao(item);

                Db.Entry(item).State = System.Data.Entity.EntityState.Deleted;
                try
                {
                    Db.SaveChanges();
                }
                catch
                {
                    // Detaching after a failed delete drops the Deleted state from the shared
                    // context, so later SaveChanges calls, such as the next deletion in
                    // LimparMensagens, do not retry this one.
                    Db.Entry(item).State = System.Data.Entity.EntityState.Detached;
                    throw;
                }
                                
                ret = new ExecutionResponse(true, PadraoRes.ExcluidoComSucesso);
            }
            catch (Exception ex)
            {
                ret = new ExecutionResponse(ex, PadraoRes.ErroAoExcluir);
            }
            return ret;
        }
        
        public ExecutionResponse ExcluirMensagem(string id)
        {
            return ExcluirMensagemInterna(id, false);
        }

        /// <summary>
        /// Same deletion as ExcluirMensagem, but the message content is logged first, as
        /// LimparMensagens also does.
        /// </summary>
        public ExecutionResponse ExcluirMensagemManual(string id)
        {
            return ExcluirMensagemInterna(id, true);
        }

        /// <summary>
        /// Deletes every id VerificarMensagens returns for the same parameters, logging each, and
        /// carries on past single failures; 10 ids with 2 failed deletions give a failed response
        /// reporting 2. An empty id list counts as success.
        /// </summary>
        public ExecutionResponse LimparMensagens(VerificacaoMensagensParam param)
        {
            ExecutionResponse ret = null;
            int qtdErros = 0;
            try
            {
                var ids = VerificarMensagens(param);

                if (!ids.Success)
                {
                    ret = ids;
                    return ret;
                }

                foreach (var id in ids.Model)
                {
                    ret = ExcluirMensagemInterna(id, true);
                    if(!ret.Success)
                        qtdErros ++;
                }

                if(qtdErros == 0)
                    ret = new ExecutionResponse(true, FilaMensagemServiceRes.LimpezaRealizadaComSucesso);
                else
                    ret = new ExecutionResponse(false, string.Format(FilaMensagemServiceRes.OcorreramErrosExclusaoDuranteLimpeza, qtdErros));

            }
            catch (Exception ex)
            {
                ret = new ExecutionResponse(ex, PadraoRes.ErroAoExcluir);
            }
            return ret;
        }

        /// <summary>
        /// Expiring hides the message from VerificarMensagens while expiry checks are on, without
        /// deleting it; ReiniciarRetirada clears the expiry again.
        /// </summary>
        public ExecutionResponse ExpirarMensagem(string id)
        {
            ExecutionResponse ret = null;
            try
            {
                FILAMENSAGEM item = null;

                item = Db.FILAMENSAGEM.FirstOrDefault(r => r.ID == id);
                if (item == null)
                    throw new ResponseException(string.Format(PadraoRes.NaoLocalizado, id));

                item.EXPIRAEM = DateTime.Now;

                Db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                Db.SaveChanges();                

                ret = new ExecutionResponse(true, FilaMensagemServiceRes.MensagemExpiradaComSucesso);
            }
            catch (Exception ex)
            {
                ret = new ExecutionResponse(ex, FilaMensagemServiceRes.ErroAoExpirarMensagem);
            }
            return ret;
        }

        /// <summary>
        /// Throws ResponseException when the id is not found; AtribuirObservacao catches it and
        /// returns a failed response.
        /// </summary>
        private FILAMENSAGEM SelecionarInterno(string id)
        {
            FILAMENSAGEM item = null;

            item = Db.FILAMENSAGEM.FirstOrDefault(r => r.ID == id);
            if (item == null)
                throw new ResponseException(string.Format(PadraoRes.NaoLocalizado, id));            

            return item;
        }

        public ExecutionResponse AtribuirObservacao(string id, string obs)
        {
            ExecutionResponse ret = null;
            try
            {
                var item = SelecionarInterno(id);

                item.OBSERVACAO = obs;

                Db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                Db.SaveChanges();
                ret = new ExecutionResponse(true, PadraoRes.OperacaoRealizadaSucesso);
            }
            catch (Exception ex)
            {
                ret = new ExecutionResponse(ex, PadraoRes.ErroAoSalvar);
            }
            return ret;
        }
    }
}
