/*
 * Deletes an account category and its subcategories, but only when no payables or payments are
 * linked to any of them. Excluir loads the category by code and checks each subcategory. A
 * subcategory with no linked records is marked for removal. Any subcategory or category that has
 * linked records adds an error message and blocks the delete. Changes are saved only when nothing
 * blocked them. Every outcome is returned as an ExecutionResponse rather than thrown.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Services;
using Consumer.Resources.Services;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Consumer.Services.Financeiro
{
    /// <summary>
    /// Serviço da categoria de conta
    /// </summary>
    public class CategoriaContaService : ServiceContext
    {
        private DbService srvDb;

        public CategoriaContaService(ILogger logger, String connectionString)
            : base(logger, connectionString)
        {
        }

        public CategoriaContaService(ILogger logger, ConsumerContext context)
            : base(logger, context)
        {
        }

        /// <summary>
        /// Função de inicializar o serviço
        /// </summary>
        public override void Inicializar()
        {
            srvDb = new DbService(Logger, Db);
        }

        /// <summary>
        /// Excluir a categoria de conta e se não possuir registros
        /// </summary>
        /// <param name="codigo">Códgio da categoria de conta</param>
        /// <returns>Resposta com a execução da exclusão</returns>
        public ExecutionResponse Excluir(Int32 codigo)
        {
            // Stays null when no category matches the code, so the caller receives null in that
            // case rather than a failed response.
            ExecutionResponse resposta = null;
            try
            {
                var registro = Db.CATEGORIACONTAS.FirstOrDefault(c => c.CODIGO == codigo);
                if (registro != null)
                {
                    Boolean permiteExcluir = true;
                    var listaErros = new List<String>();

                    // Verifica se existem subcategorias vinculadas à categoria principal
                    if (registro.CATEGORIACONTAS1.Count > 0)
                    {
                        // Iterates over a copy because removing a subcategory from the set can
                        // change the CATEGORIACONTAS1 collection while it is being enumerated.
                        foreach (var subcat in registro.CATEGORIACONTAS1.ToList())
                        {
                            // Verifica se existem contas a pagar dentro das subcategorias
                            if (subcat.CONTASPAGAR.Count > 0 || subcat.PAGAMENTOS.Count > 0)
                            {
                                permiteExcluir = false;
                                // The count shown is payables plus payments; for example, 2
                                // payables and 1 payment report 3.
                                listaErros.Add(String.Format(CategoriaContaServiceRes.CategoriaVinculadaPossuiContas,
                                                             subcat.DESCRICAO,
                                                             subcat.CONTASPAGAR.Count + subcat.PAGAMENTOS.Count));
                            }
                            else
                            {
                                // Exclui a subcategoria
                                Db.CATEGORIACONTAS.Remove(subcat);
                            }
                        }
                    }

                    // Verifica se existem contas cadastradas na categoria principal
                    if (registro.CONTASPAGAR.Count > 0 || registro.PAGAMENTOS.Count > 0)
                    {
                        // The main category is checked even when a subcategory already blocked the
                        // delete, so the message lists every blocking record.
                        permiteExcluir = false;
                        listaErros.Add(String.Format(CategoriaContaServiceRes.CategoriaPossuiContas,
                                                     registro.DESCRICAO,
                                                     registro.CONTASPAGAR.Count + registro.PAGAMENTOS.Count));
                    }

                    // Exclui o registro de categoria de conta
                    if (permiteExcluir)
                    {
                        Db.CATEGORIACONTAS.Remove(registro);
                        // A single save commits both the category and the subcategories removed in
                        // the loop above.
                        Db.SaveChanges();
                        resposta = new ExecutionResponse(true, PadraoRes.ExcluidoComSucesso);
                    }
                    else
                    {
                        // The separator puts "-" only between entries, so the first error has no
                        // dash; for errors A and B the text ends in "A\n-B".
                        resposta = new ExecutionResponse(false, CategoriaContaServiceRes.NaoPermitidoExcluirCategoriaSelecionada + "\n" + String.Join("\n-", listaErros));
                    }
                }
            }
            catch (ResponseException ex)
            {
                // Both catch blocks turn exceptions into a failed response instead of letting them
                // propagate to the caller.
                resposta = new ExecutionResponse(false, ex.Message);
            }
            catch (Exception ex)
            {
                resposta = new ExecutionResponse(false, ex.GetInnerMostExceptionMessage());
            }
            return resposta;
        }
    }
}
