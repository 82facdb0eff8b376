/*
 * Checks whether an account category can be deleted, and deletes it logically while writing a
 * general log entry. ValidarExclusaoInternal gathers the blocking reasons into a list of messages:
 * the category is already marked deleted, it has active child categories, or active payable
 * accounts use it. ValidarExclusao only reports that list as a response. Excluir runs the same
 * checks and stops if any message exists. Otherwise it stamps EXCLUIDAEM with the database server
 * time, renames the description and logs the deletion through the log service that Inicializar
 * creates.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Financas;
using Consumer.Services.Extensoes;
using Consumer.Utils.Extensions;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using FirebirdSql.Data.FirebirdClient;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Consumer.ServiceAbstractions.Services.Financas.CategoriaContaModels;
using Consumer.Resources.Services;
using Consumer.ServiceAbstractions.Services.Geral;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using Consumer.ServiceAbstractions.Services.Geral.LogGeralModels;

namespace Consumer.Services.V20.Financas
{
    public class CategoriaContaService : ServiceUnit, ICategoriaContaService
    {
        private ILogGeralService srvLogGeral;

        public override void Inicializar()
        {
            base.Inicializar();
            // Stays null when SrvFactory is null, so Inicializar must run before Excluir reaches
            // srvLogGeral.Criar.
            srvLogGeral = SrvFactory?.CriarLogGeralService(Options);
        }

        private CATEGORIACONTAS SelecionarValidacaoInternal(int codCategoria)
        {
            var categoria = Options.Unit.CategoriaConta.Find(codCategoria);

            categoria.ThrowIfNotFound(codCategoria);

            return categoria;
        }

        private List<string> ValidarExclusaoInternal(int codCategoria)
        {
            // Messages are collected instead of stopping at the first failure, so a caller sees
            // every reason at once; an empty list means deletion is allowed.
            var retornoValidacao = new List<string>();

            IExecutionResponse validacao;
            var categoria = SelecionarValidacaoInternal(codCategoria);

            validacao = CategoriaContaValidacao.VerificarExcluida(categoria);
            if (!validacao.Success)
            {
                retornoValidacao.Add(validacao.ErrorMessage);
            }

            var param = new EFFilterParam<CATEGORIACONTAS>();
            // Only children without EXCLUIDAEM block the deletion; their count, e.g. 3, is
            // formatted into the message next to the description.
            param.Filter = c => c.CODIGOPAI == codCategoria && c.EXCLUIDAEM == null;

            var contagem = Options.Unit.CategoriaConta.Count(param);

            if (contagem > 0)
            {
                retornoValidacao.Add(string.Format(CategoriaContaServiceRes.CategoriaPossuiFilhos, categoria.DESCRICAO, contagem));
            }

            var paramContas = new EFFilterParam<CONTASPAGAR>();
            // Payable accounts that already have DATADELETE set no longer tie up the category.
            paramContas.Filter = c => c.CODIGOCATEGORIACONTAS == codCategoria && c.DATADELETE == null;

            var contagemContas = Options.Unit.ContaPagar.Count(paramContas);

            if (contagemContas > 0)
            {
                retornoValidacao.Add(string.Format(CategoriaContaServiceRes.CategoriaPossuiContas, categoria.DESCRICAO, contagemContas));
            }

            return retornoValidacao;
        }

        public IExecutionResponse ValidarExclusao(int codCategoria)
        {
            try
            {
                // Any exception is logged and returned as a failed response instead of propagating
                // to the caller.
                return ValidarExclusaoInternal(codCategoria).CriarResponse();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }


        public IExecutionResponse Excluir(int codCategoria, ExclusaoCategoriaParam param)
        {
            IExecutionResponse retorno;

            try
            {
                var validacao = ValidarExclusaoInternal(codCategoria);

                // Nothing has been written yet when this branch returns, and ErrorMessages carries
                // each reason found by the validation.
                if (validacao.Count > 0)
                {
                    retorno = new ExecutionResponse(false, CategoriaContaServiceRes.NaoPermitidoExcluirCategoriaSelecionada)
                    {
                        ErrorMessages = validacao
                    };

                    return retorno;
                }

                // Fetched again to obtain the record that is modified below.
                var categoria = SelecionarValidacaoInternal(codCategoria);

                // Kept before the rename so the log entry shows the description as it was before
                // deletion.
                string descricao = categoria.DESCRICAO;

                categoria.EXCLUIDAEM = Options.Unit.Db.ObterDataHoraServidor();
                // Appends the deletion day and month, e.g. 'Aluguel' becomes
                // 'Aluguel-Excluída-05-03', and then passes the result through LadoEsquerdo(50).
                categoria.DESCRICAO = (categoria.DESCRICAO + "-Excluída-" + categoria.EXCLUIDAEM?.ToString("dd-MM")).LadoEsquerdo(50);

                Options.Unit.CategoriaConta.Modify(categoria);

                var logParam = new NovoLogParam()
                {
                    Origem = "Categoria de Contas",
                    CodigoOrigem = categoria.CODIGO,
                    Descricao = string.Format("Exclusão de '{0}'", descricao),
                    Momento = categoria.EXCLUIDAEM
                };

                // Runs after the category has been modified; ThrowWhenFalse turns a failed log
                // result into an exception handled by the catch blocks below.
                srvLogGeral.Criar(logParam).ThrowWhenFalse();

                retorno = new ExecutionResponse(true, PadraoRes.ExcluidoComSucesso);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                retorno = ex.Response.ToExecutionResponse();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                retorno = new ExecutionResponse(ex);
            }

            return retorno;
        }

    }
}
