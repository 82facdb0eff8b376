/*
 * Manages TEF acquirer records through the unit of work in Options.Unit. Selecionar reads one
 * record by key, and Salvar inserts or updates one inside a transaction. Pesquisar lists records
 * filtered by sigla and CNPJ, and RetornarAdquirentePorCnpjOuSigla builds on Pesquisar to pick a
 * single match. Each method catches exceptions and returns them inside the response object instead
 * of throwing, so callers must check the response for success.
 */
using Consumer.ServiceAbstractions.Services.Financas.TefAdquirente;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using System;
using System.Linq;
using CALVONO.Common;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Financas;
using Consumer.Resources.Services;
using CALVONO.Common.Data.EF.Patterns.V2;
using System.Collections.Generic;
using Consumer.CommonObjects;
using Consumer.Core.Json;


namespace Consumer.Services.Tef
{
    public class TefAdquirenteService : ServiceUnit, ITefAdquirenteService
    {
        #region Criar/Editar/Excluir

        public SingleResponse<TefAdquirenteDto> Selecionar(int codigo)
        {
            try
            {
                var modelo = Options.Unit.TefAdquirente.Find(codigo);
                // A missing key throws here only so that the catch below turns it into an error
                // response.
                if (modelo == null)
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codigo));

                return new SingleResponse<TefAdquirenteDto>(new TefAdquirenteDto
                {
                    Codigo = modelo.CODIGO,
                    Sigla = modelo.SIGLA,
                    CodCredenciadoraCartao = modelo.CODCREDENCIADORACARTAO,
                    Cnpj = modelo.CNPJ
                });
            }
            catch (Exception ex)
            {
                return new SingleResponse<TefAdquirenteDto>(ex);
            }
        }

        public SingleResponse<int?> Salvar(TefAdquirenteDto modelo)
        {
            string transaction = null;
            try
            {
                // Everything after this runs inside the transaction. Any exception, including one
                // from the lookup or the re-read, ends in the rollback in the catch.
                transaction = Options.Unit.StartTransaction();
                TEFADQUIRENTE tefAdquirenteCompleto;
                // A zero Codigo means a new record. Any other value loads the existing row, and if
                // no row exists the next assignment throws on the null reference, which rolls
                // back.
                if (modelo.Codigo != default(int))
                {
                    tefAdquirenteCompleto = Options.Unit.TefAdquirente.Find(modelo.Codigo);
                }
                else
                {
                    tefAdquirenteCompleto = new TEFADQUIRENTE();
                }

                tefAdquirenteCompleto.SIGLA = modelo.Sigla;
                tefAdquirenteCompleto.CODCREDENCIADORACARTAO = modelo.CodCredenciadoraCartao;
                tefAdquirenteCompleto.CNPJ = modelo.Cnpj;

                int cod;
                // The entity's own key decides between insert and update. A new entity (key 0) is
                // added, and Add supplies the generated code that is returned.
                if (tefAdquirenteCompleto.CODIGO == default(int))
                {
                    cod = Options.Unit.TefAdquirente.Add(tefAdquirenteCompleto);
                }
                else
                {
                    cod = tefAdquirenteCompleto.CODIGO;
                    Options.Unit.TefAdquirente.Modify(tefAdquirenteCompleto);
                }


                // The row is read back before commit, so a save that left nothing under cod fails
                // and is rolled back instead of returning that code.
                var modeloPoscCommit = Options.Unit.TefAdquirente.Find(cod);
                if (modeloPoscCommit == null)
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, cod));

                Options.Unit.CommitTransaction(transaction);
                return new SingleResponse<int?>(cod);
            }
            catch (Exception ex)
            {
                Options.Unit.RollbackTransaction(transaction);
                return new SingleResponse<int?>(ex);
            }
        }
        #endregion Criar/Editar/Excluir
        #region Pesquisar
        public ListResponse<TefAdquirenteItemDto> Pesquisar(string filtroSigla, string filtroCnpj)
        {
            try
            {
                var modelos = new List<TefAdquirenteItemDto>();
                var param = new EFSelectParam<CALVONO.Consumer.Data.Entities.TEFADQUIRENTE>();

                // A null filter leaves that field unfiltered, while an empty string matches every
                // row because Contains of an empty string is true. Both sides are lowered, so
                // matching ignores case.
                if (filtroSigla != null)
                {
                    param.Filter = (r => r.SIGLA.ToLower().Contains(filtroSigla.ToLower()));
                }

                if (filtroCnpj != null)
                {
                    // Filter holds one expression, so when both filters are given the earlier one
                    // is replaced by a combined AND instead of being added to.
                    if (filtroSigla != null)
                        param.Filter = (r => r.SIGLA.ToLower().Contains(filtroSigla.ToLower()) && r.CNPJ.ToLower().Contains(filtroCnpj.ToLower()));
                    else
                        param.Filter = (r => r.CNPJ.ToLower().Contains(filtroCnpj.ToLower()));
                }

                param.Order = (IQueryable<TEFADQUIRENTE> r) => r.OrderBy(p => p.SIGLA);

                foreach (var r in Options.Unit.TefAdquirente.Select(param))
                {
                    var itemDto = new TefAdquirenteItemDto
                    {
                        Codigo = r.CODIGO,
                        Sigla = r.SIGLA,
                        Cnpj = r.CNPJ
                    };
                    modelos.Add(itemDto);
                }
                return new ListResponse<TefAdquirenteItemDto>(modelos);
            }
            catch (Exception ex)
            {
                return new ListResponse<TefAdquirenteItemDto>(ex);
            }
        }
        public SingleResponse<TefAdquirenteItemDto> RetornarAdquirentePorCnpjOuSigla(string cnpj, string sigla)
        {

            SingleResponse<TefAdquirenteItemDto> response = null;
            ListResponse<TefAdquirenteItemDto> pesquisa = null;
            TefAdquirenteItemDto tefAdquirenteResposta = null;
            try
            {
                // pesquisa por CNPJ 1º
                if (!string.IsNullOrEmpty(cnpj))
                    pesquisa = Pesquisar(null, cnpj);
                // pesquisa por Sigla 2º
                if (pesquisa == null || !pesquisa.Success || pesquisa.Model.Count() == 0)
                {
                    pesquisa = Pesquisar(sigla, null);
                }
                // seleciona o 1º da lista
                if (pesquisa.Success && pesquisa.Model.Count() > 0)
                {
                    // Results are ordered by SIGLA, so the first match in sigla order wins. With
                    // no match, the response carries a null model.
                    tefAdquirenteResposta = pesquisa.Model.FirstOrDefault();
                }

                response = new SingleResponse<TefAdquirenteItemDto>(tefAdquirenteResposta);

                
            }
            catch (Exception e)
            {
                // Only this method logs the exception before wrapping it.
                Logger?.WriteException(e);
                response = new SingleResponse<TefAdquirenteItemDto>(e);
            }
            
            return response;
        }
        #endregion Pesquisar
    }
}
