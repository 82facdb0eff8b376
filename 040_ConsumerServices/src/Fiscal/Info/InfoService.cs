/*
 * Reads and writes fiscal note info records (NFINFO) and their child rows through the Db context
 * and Logger inherited from ServiceContext. SalvarInfoNota upserts a whole note model: the header
 * first, then items with their ICMS/PIS/COFINS rows, payments, recipient, intermediary and
 * references. Each child set is synchronized, so stored rows missing from the model are deleted.
 * AdicionarReferencias rebuilds the model of a stored note, appends references and runs it back
 * through SalvarInfoNota inside a transaction. SelecionarDto and Pesquisar read rows and turn them
 * into DTOs, and Pesquisar matches the option keys that the two RetornarOpcoes methods return.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Services.Fiscal.Info.Modelos;
using Consumer.ServiceAbstractions.Services.Fiscal;
using Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using Newtonsoft.Json;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace Consumer.Services.Fiscal.Info
{
    public class InfoService : ServiceContext
    {

        private DbService srvDb;

       


        #region Construtores & Destrutores
        public InfoService() : base()
        {

        }

        public InfoService(ILogger logger, string connectionString) : base(logger, connectionString)
        {
        }

        public InfoService(ILogger logger, ConsumerContext context) : base(logger, context)
        {
        }

        public override void Inicializar()
        {
            srvDb = new DbService(Logger, Db);
        }
        #endregion


        #region Métodos

        /// <summary>
        /// Upserts the note and every child set from nfe and returns a SingleResponse holding the
        /// note's CODIGO, or an error response built from the exception. With transacionar true,
        /// all the SaveChanges calls below share one transaction, which is committed or rolled back
        /// in finally. With it false, each SaveChanges stands alone, so a failure part-way leaves
        /// the earlier steps saved.
        /// </summary>
        public SingleResponse<long> SalvarInfoNota(NFeInfo nfe, bool transacionar)
        {
            SingleResponse<long> resposta = null;


            // Stays null when transacionar is false; finally only commits or rolls back when a
            // transaction was begun.
            DbContextTransaction trans = null;
            try
            {

                if (transacionar)
                {
                    trans = Db.Database.BeginTransaction();
                }

                // The header is matched on the model's Codigo. If no row matches, a new entity is
                // created and INSERIDOEM is stamped only at creation, so later saves keep the
                // first insertion time.
                NFINFO nf = Db.NFINFO.Where(r => r.CODIGO == nfe.Codigo).FirstOrDefault();

                // Reused for every entity below to choose between the Added and Modified states;
                // it is reset before each lookup.
                bool tituone = false;

                if (nf == null)
                {
                    tituone = true;
                    nf = new NFINFO() { INSERIDOEM = DateTime.Now };
                }

                nfe.Mapear(nf);

                // Any validation entry aborts the save. The exception reaches the generic catch
                // and, with a transaction, a rollback.
                if (nf.Validate().Count > 0)
                {
                    throw new RuleValidationException("Blau");
                }

                Db.Entry(nf).State = tituone ? System.Data.Entity.EntityState.Added : System.Data.Entity.EntityState.Modified;
                // The header is saved before any child so that nf.CODIGO is set when the children
                // are linked to it through CODNFINFO or a shared CODIGO.
                Db.SaveChanges();

                // Starts as every item id stored for this note. Each incoming item that is found
                // is taken out, so whatever remains after the loop is the set of items to delete.
                var codsitensnf = Db.NFITEM.Where(r => r.CODNFINFO == nf.CODIGO).Select(r => r.CODIGO).ToList();

                foreach (NFeItem item in nfe.Itens)
                {
                    // The lookup is by the incoming item's Codigo alone. A new item only gets its
                    // CODNFINFO link here; updated items keep whatever link Mapear leaves.
                    var nfitem = Db.NFITEM.Where(r => r.CODIGO == item.Codigo).FirstOrDefault();

                    tituone = false;
                    if(nfitem == null)
                    {
                        tituone = true;
                        nfitem = new NFITEM()
                        {
                            CODNFINFO = nf.CODIGO,
                        };
                    }
                    else
                    {
                        codsitensnf.Remove(nfitem.CODIGO);
                    }

                    item.Mapear(nfitem);

                    if (nfitem.Validate().Count > 0)
                    {
                        throw new RuleValidationException("Blau");
                    }

                    Db.Entry(nfitem).State = tituone ? System.Data.Entity.EntityState.Added : System.Data.Entity.EntityState.Modified;
                    // Saved per item so that nfitem.CODIGO exists before the tax rows keyed by it
                    // are written.
                    Db.SaveChanges();

                    // ICMS, PIS and COFINS each hold one row per item under the item's own CODIGO.
                    // Each is found by that key, mapped and validated, and given the item's key
                    // when mapping left CODIGO at 0.
                    var icms = Db.NFITEMICMS.Where(r => r.CODIGO == nfitem.CODIGO).FirstOrDefault();
                    tituone = false;
                    if (icms == null)
                    {
                        tituone = true;
                        icms = new NFITEMICMS();
                    }


                    item.Icms.Mapear(icms);

                    if (icms.Validate().Count > 0)
                    {
                        throw new RuleValidationException("Blau");
                    }

                    // This runs after Mapear, so a key the model already carries is kept. Only a
                    // zero key is replaced by the item's key, for example item 42 gives an ICMS
                    // row with CODIGO 42.
                    if(icms.CODIGO == 0)
                    {
                        icms.CODIGO = nfitem.CODIGO;
                    }

                    Db.Entry(icms).State = tituone ? System.Data.Entity.EntityState.Added : System.Data.Entity.EntityState.Modified;
                    Db.SaveChanges();

                    var pis = Db.NFITEMPIS.Where(r => r.CODIGO == nfitem.CODIGO).FirstOrDefault();
                    tituone = false;
                    if (pis == null)
                    {
                        tituone = true;
                        pis = new NFITEMPIS();
                    }


                    item.Pis.Mapear(pis);

                    if (pis.Validate().Count > 0)
                    {
                        throw new RuleValidationException("Blau");
                    }

                    if (pis.CODIGO == 0)
                    {
                        pis.CODIGO = nfitem.CODIGO;
                    }

                    Db.Entry(pis).State = tituone ? System.Data.Entity.EntityState.Added : System.Data.Entity.EntityState.Modified;
                    Db.SaveChanges();

                    var confins = Db.NFITEMCOFINS.Where(r => r.CODIGO == nfitem.CODIGO).FirstOrDefault();
                    tituone = false;
                    if (confins == null)
                    {
                        tituone = true;
                        confins = new NFITEMCOFINS();
                    }


                    item.Cofins.Mapear(confins);

                    if (confins.Validate().Count > 0)
                    {
                        throw new RuleValidationException("Blau");
                    }

                    if (confins.CODIGO == 0)
                    {
                        confins.CODIGO = nfitem.CODIGO;
                    }

                    Db.Entry(confins).State = tituone ? System.Data.Entity.EntityState.Added : System.Data.Entity.EntityState.Modified;
                    Db.SaveChanges();



                }


                // Removes the stored items that the model no longer lists, in one SaveChanges.
                // Only NFITEM rows are removed here; their tax rows are not touched by this code.
                if (codsitensnf.Count > 0)
                {
                    foreach(var item in codsitensnf)
                    {
                        var nfitem = Db.NFITEM.Where(r => r.CODIGO == item).FirstOrDefault();

                        Db.NFITEM.Remove(nfitem);
                    }

                    Db.SaveChanges();
                }


                // Agora os pagamentos

                var codsitenspag = Db.NFPAGAMENTO.Where(r => r.CODNFINFO == nf.CODIGO).Select(r => r.CODIGO).ToList();
                // Payments use the same synchronization as items: stored ids for the note, minus
                // the ones matched by Codigo, are deleted after the loop. New payments are linked
                // through CODNFINFO.
                foreach(NFePagamento item in nfe.Pagamentos)
                {
                    var pag = Db.NFPAGAMENTO.Where(r => r.CODIGO == item.Codigo).FirstOrDefault();

                    tituone = false;
                    if (pag == null)
                    {
                        tituone = true;
                        pag = new NFPAGAMENTO()
                        {
                            CODNFINFO = nf.CODIGO,
                        };
                    }
                    else
                    {
                        codsitenspag.Remove(pag.CODIGO);
                    }

                    item.Mapear(pag);

                    if (pag.Validate().Count > 0)
                    {
                        throw new RuleValidationException("Blau");
                    }

                    Db.Entry(pag).State = tituone ? System.Data.Entity.EntityState.Added : System.Data.Entity.EntityState.Modified;
                    Db.SaveChanges();
                }


                if (codsitenspag.Count > 0)
                {
                    foreach (var item in codsitenspag)
                    {
                        var nfitem = Db.NFPAGAMENTO.Where(r => r.CODIGO == item).FirstOrDefault();

                        Db.NFPAGAMENTO.Remove(nfitem);
                    }

                    Db.SaveChanges();
                }


                // Agora destino
                var codsitensdest = Db.NFINFODEST.Where(r => r.CODIGO == nf.CODIGO).Select(r => r.CODIGO).ToList();
                // The recipient row shares the note's key, so the id list above holds at most the
                // note's own CODIGO. Example: note 15 has recipient row 15 and the model has no
                // Destinatario, so the list stays [15] and row 15 is deleted. With dest.Codigo 15,
                // the row is found, taken out of the list and updated.
                if (nfe.Destinatario != null)
                {
                    NFeInfoDestinatario dest = nfe.Destinatario;

                    var destdb = Db.NFINFODEST.Where(r => r.CODIGO == dest.Codigo).FirstOrDefault();

                    tituone = false;
                    if (destdb == null)
                    {
                        tituone = true;
                        destdb = new NFINFODEST()
                        {

                        };
                    }
                    else
                    {
                        codsitensdest.Remove(destdb.CODIGO);
                    }

                    dest.Mapear(destdb);


                    if (destdb.Validate().Count > 0)
                    {
                        throw new RuleValidationException("Blau");
                    }
                    // A recipient mapped with CODIGO 0 takes the note's key, which keeps the
                    // one-to-one link used by the id query above.
                    if (destdb.CODIGO == 0)
                    {
                        destdb.CODIGO = nf.CODIGO;
                    }


                    Db.Entry(destdb).State = tituone ? System.Data.Entity.EntityState.Added : System.Data.Entity.EntityState.Modified;
                    Db.SaveChanges();
                }


                if (codsitensdest.Count > 0)
                {
                    foreach (var item in codsitensdest)
                    {
                        var nfitem = Db.NFINFODEST.Where(r => r.CODIGO == item).FirstOrDefault();

                        Db.NFINFODEST.Remove(nfitem);
                    }

                    Db.SaveChanges();
                }



                // Agora Intermediador
                var codsitensintermediador = Db.NFINFOINTERMED.Where(r => r.CODIGO == nf.CODIGO).Select(r => r.CODIGO).ToList();
                // The intermediary follows the same one-to-one pattern as the recipient. It is
                // keyed by the note's CODIGO and deleted when the model's Intermediador is null.
                if (nfe.Intermediador != null)
                {
                    NFeInfoIntermediador interm = nfe.Intermediador;


                    var interdb = Db.NFINFOINTERMED.Where(r => r.CODIGO == interm.Codigo).FirstOrDefault();

                    tituone = false;
                    if (interdb == null)
                    {
                        tituone = true;
                        interdb = new NFINFOINTERMED()
                        {

                        };
                    }
                    else
                    {
                        codsitensintermediador.Remove(interdb.CODIGO);
                    }

                    interm.Mapear(interdb);

                    if (interdb.Validate().Count > 0)
                    {
                        throw new RuleValidationException("Blau");
                    }
                    if (interdb.CODIGO == 0)
                    {
                        interdb.CODIGO = nf.CODIGO;
                    }


                    Db.Entry(interdb).State = tituone ? System.Data.Entity.EntityState.Added : System.Data.Entity.EntityState.Modified;
                    Db.SaveChanges();
                }


                if (codsitensintermediador.Count > 0)
                {
                    foreach (var item in codsitensintermediador)
                    {
                        var nfitem = Db.NFINFOINTERMED.Where(r => r.CODIGO == item).FirstOrDefault();

                        Db.NFINFOINTERMED.Remove(nfitem);
                    }

                    Db.SaveChanges();
                }


                // Por último as referências

                var codsitensrefs = Db.NFREFERENCIA.Where(r => r.CODNFINFO == nf.CODIGO).Select(r => r.CODIGO).ToList();
                // References are synchronized like items and payments, each linked through
                // CODNFINFO, and stored references not matched by Codigo are deleted after the
                // loop.
                foreach (NFeReferencia item in nfe.Referencias)
                {
                    var refdb = Db.NFREFERENCIA.Where(r => r.CODIGO == item.Codigo).FirstOrDefault();

                    tituone = false;
                    if (refdb == null)
                    {
                        tituone = true;
                        refdb = new NFREFERENCIA()
                        {
                            CODNFINFO = nf.CODIGO,
                        };
                    }
                    else
                    {
                        codsitensrefs.Remove(refdb.CODIGO);
                    }

                    item.Mapear(refdb);

                    if (refdb.Validate().Count > 0)
                    {
                        throw new RuleValidationException("Blau");
                    }

                    Db.Entry(refdb).State = tituone ? System.Data.Entity.EntityState.Added : System.Data.Entity.EntityState.Modified;
                    Db.SaveChanges();
                }


                if (codsitensrefs.Count > 0)
                {
                    foreach (var item in codsitensrefs)
                    {
                        var refdb = Db.NFREFERENCIA.Where(r => r.CODIGO == item).FirstOrDefault();

                        Db.NFREFERENCIA.Remove(refdb);
                    }

                    Db.SaveChanges();
                }




                // Only reached when every step above succeeded. The Success flag of this response
                // is what commits the transaction in finally.
                resposta = new SingleResponse<long>(nf.CODIGO);
            }
            catch (ResponseException respex)
            {
                // A ResponseException carries a ready-made response, which is logged and converted
                // instead of being wrapped as a plain exception.
                Logger?.WriteResponse(respex.Response);
                resposta = respex.Response.ToSingleResponse<long>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                resposta = new SingleResponse<long>(ex);
            }
            finally
            {
                if (trans != null)
                {
                    // resposta is assigned on every path that reaches here, so its Success flag
                    // alone decides between commit and rollback.
                    if (resposta.Success)
                    {
                        trans.Commit();
                        Logger?.WriteInfo("Commit");
                    }
                    else
                    {
                        trans.Rollback();
                        Logger?.WriteInfo("Rollback");
                    }
                }

            }



            return resposta;
        }

        /// <summary>
        /// Adiciona referências e salva a nota
        /// </summary>
        public SingleResponse<long> AdicionarReferencias(long codNFInfo, string[] notas)
        {
            // Reloads a stored note as a model, adds the references in notas and saves it through
            // SalvarInfoNota inside a transaction. Every exception, including a ResponseException,
            // becomes SingleResponse(ex) without logging.
            SingleResponse<long> resposta = null;
            try
            {
                var nfInfo = Db.NFINFO.Where(r=> r.CODIGO == codNFInfo).FirstOrDefault();

                if(nfInfo == null)
                {
                    throw new RuleValidationException($"NF Info {codNFInfo} não localizada!");
                }              

                // Builds the full model of the stored note. A failed build is rethrown as its
                // response and ends in the catch below.
                var respost = NFMapeamentoExtentions.CriarTudo(nfInfo);

                if (!respost.Success)
                {
                    throw new ResponseException(respost);
                }

                var nfe = respost.Model;

              

                // The Any check also sees references added earlier in this loop, so a key repeated
                // in notas is added once. Keys already stored are skipped. A null notas throws
                // here and ends in the catch.
                foreach(var item in notas)
                {
                    if (!nfe.Referencias.Any(r=> r.BA02_refNFe == item))
                    {
                        NFeReferencia referecia = new NFeReferencia() { BA02_refNFe = item };
                        nfe.Referencias.Add(referecia);
                    }
                }

                // Passes true so that the whole note, including the new references, is saved or
                // rolled back as one unit.
                resposta = SalvarInfoNota(nfe, true);

                if (resposta.Success)
                {
                    // On success, the response is rebuilt from the loaded row's CODIGO. A failure
                    // response from SalvarInfoNota is returned as it is.
                    resposta = new SingleResponse<long>(nfInfo.CODIGO);
                }
               
            }
            catch (Exception ex)
            {
                resposta = new SingleResponse<long>(ex);
            }


            return resposta;
        }

        /// <summary>
        /// Retorna as opcoes somente de datas para o filtro
        /// </summary>
        public List<KeyValuePair<string, string>> RetornarOpcoesFiltroData()
        {
            // Supplies key/label pairs for the date filter. The only option is insertion time,
            // which Pesquisar always filters by through Periodo.
            List<KeyValuePair<string, string>> opcoes = new List<KeyValuePair<string, string>>();

            KeyValuePair<string, string> op = new KeyValuePair<string, string>(FiltrosDataNFInfo.InseriroEm, "Inserido Em");
          
            opcoes.Add(op);

            return opcoes;
        }


        /// <summary>
        /// Retorna as opcoes do conteudo para o filtro
        /// </summary>
        public List<KeyValuePair<string, string>> RetornarOpcoesFiltroConteudo()
        {
            // Supplies the content filter options. Their keys are the two values Pesquisar
            // compares against param.FiltroConteudo.
            List<KeyValuePair<string, string>> opcoes = new List<KeyValuePair<string, string>>();

            KeyValuePair<string, string> op = new KeyValuePair<string, string>(FiltrosConteudoNFInfo.CodPedido, "Código do Pedido");

            opcoes.Add(op);

            op = new KeyValuePair<string, string>(FiltrosConteudoNFInfo.CodReclassificacao, "Código da Reclassificação");

            opcoes.Add(op);


            return opcoes;
        }


        public SingleResponse<NFInfoDto> SelecionarDto(long codigo)
        {
            SingleResponse<NFInfoDto> resposta;
            NFInfoDto dto = null;
            try
            {
                // A missing row is not an error: the response then wraps a null dto.
                NFINFO registro = Db.NFINFO.Where(r => r.CODIGO == codigo).FirstOrDefault();

                if (registro != null)
                {
                    dto = this.GerarDto(registro);
                }
                               

                resposta = new SingleResponse<NFInfoDto>(dto);
            }
            catch (Exception ex)
            {
                resposta = new SingleResponse<NFInfoDto>(ex);
            }
            return resposta;
        }

        public ListResponse<NFInfoDto> Pesquisar(NFInfoPesquisaParam param)
        {
            // Built outside the try, so a null param throws to the caller here instead of
            // returning a ListResponse.
            int intVal;

            // Both bounds are inclusive. The Periodo values are read when the query runs, not
            // here.
            var exp = (Expression<Func<NFINFO, bool>>)(r => r.INSERIDOEM >= param.Periodo.Inicio && r.INSERIDOEM <= param.Periodo.Termino);

            // The content filter only applies when Conteudo parses as an int and FiltroConteudo
            // matches one of the two keys. Example: "123" with CodPedido adds CODPEDIDO == 123,
            // while "ABC", an empty or null Conteudo, or another key leaves only the date range.
            if (int.TryParse(param.Conteudo, out intVal))
            {
                if(param.FiltroConteudo == FiltrosConteudoNFInfo.CodPedido)
                {
                    exp = exp.And(r => r.CODPEDIDO == intVal);
                }
                else if(param.FiltroConteudo == FiltrosConteudoNFInfo.CodReclassificacao)
                {
                    exp = exp.And(r => r.CODPRODUTONFRECLAS == intVal);
                }
            }


            ListResponse<NFInfoDto> resposta;
            try
            {
                List<NFInfoDto> Lista = new List<NFInfoDto>();
                // Rows come back ordered by CODIGO ascending, and each one becomes a DTO in that
                // order.
                List<NFINFO> registros = Db.NFINFO
                    .Where(exp)
                    .OrderBy(r=> r.CODIGO)
                    .ToList();

                foreach (var registro in registros)
                {
                    var dto = this.GerarDto(registro);
                    Lista.Add(dto);
                }

                

                resposta = new ListResponse<NFInfoDto>(Lista);
            }
            catch (Exception ex)
            {
                resposta = new ListResponse<NFInfoDto>(ex);
            }
            return resposta;
        }
        #endregion

    }
}
