/*
 * Converts NF-e data in both directions between service-side models and the data-layer entities
 * (NFINFO, NFITEM, its ICMS/PIS/COFINS rows, NFPAGAMENTO, NFINFODEST, NFINFOINTERMED,
 * NFREFERENCIA). Every Mapear overload copies a model onto an entity the caller already holds, and
 * every Criar overload builds a fresh model from one entity. Both kinds catch any exception and
 * return it inside the response instead of throwing. CriarTudo chains the Criar overloads into a
 * complete NFeInfo graph and stops at the first failed conversion.
 */
using Consumer.CommonObjects.Responses;
using Consumer.Services.Fiscal.Info.Modelos;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common.Extensions;
using System;
using CALVONO_CONSUMER_DATA = CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Fiscal.Info
{
    using ServiceAbstractions = Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels;
    public static class NFMapeamentoExtentions
    {
        #region Map From Model to Entity

        /// <summary>
        /// Writes into the caller's existing NFINFO rather than creating one, so an entity already
        /// attached to a data context can be updated in place. Success is a parameterless
        /// ExecutionResponse. The other Mapear overloads below follow the same pattern for their
        /// own model and entity pair.
        /// </summary>
        public static ExecutionResponse Mapear(this NFeInfo self, CALVONO_CONSUMER_DATA.NFINFO dest)
        {
            try
            {
                // The whole copy is delegated to CopyPropertiesTo. Whatever that copy does not
                // handle has to be set on dest by the caller.
                self.CopyPropertiesTo(dest);
                return new ExecutionResponse();
            }
            catch (Exception error)
            {
                // Any exception thrown during the copy comes back to the caller as a failed
                // ExecutionResponse built from it. Properties copied before the exception may
                // already have been written, so dest can be left partly updated.
                return new ExecutionResponse(error);
            }
        }

        public static ExecutionResponse Mapear(this ServiceAbstractions.NFeItem self, CALVONO_CONSUMER_DATA.NFITEM dest)
        {
            try
            {
                self.CopyPropertiesTo(dest);
                return new ExecutionResponse();
            }
            catch (Exception error)
            {
                return new ExecutionResponse(error);
            }
        }

        public static ExecutionResponse Mapear(this ServiceAbstractions.NFeItemIcms self, CALVONO_CONSUMER_DATA.NFITEMICMS dest)
        {
            try
            {
                self.CopyPropertiesTo(dest);
                return new ExecutionResponse();
            }
            catch (Exception error)
            {
                return new ExecutionResponse(error);
            }
        }

        public static ExecutionResponse Mapear(this ServiceAbstractions.NFeItemPis self, CALVONO_CONSUMER_DATA.NFITEMPIS dest)
        {
            try
            {
                self.CopyPropertiesTo(dest);
                return new ExecutionResponse();
            }
            catch (Exception error)
            {
                return new ExecutionResponse(error);
            }
        }

        public static ExecutionResponse Mapear(this ServiceAbstractions.NFeItemCofins self, CALVONO_CONSUMER_DATA.NFITEMCOFINS dest)
        {
            try
            {
                self.CopyPropertiesTo(dest);
                return new ExecutionResponse();
            }
            catch (Exception error)
            {
                return new ExecutionResponse(error);
            }
        }

        public static ExecutionResponse Mapear(this ServiceAbstractions.NFePagamento self, CALVONO_CONSUMER_DATA.NFPAGAMENTO dest)
        {
            try
            {
                self.CopyPropertiesTo(dest);
                return new ExecutionResponse();
            }
            catch (Exception error)
            {
                return new ExecutionResponse(error);
            }
        }

        /// <summary>
        /// Maps the destinatário model declared in this namespace, whose string properties carry
        /// StringLength limits. Nothing here checks those limits, so values that are too long reach
        /// the entity unchanged.
        /// </summary>
        public static ExecutionResponse Mapear(this NFeInfoDestinatario self, CALVONO_CONSUMER_DATA.NFINFODEST dest)
        {
            try
            {
                self.CopyPropertiesTo(dest);
                return new ExecutionResponse();
            }
            catch (Exception error)
            {
                return new ExecutionResponse(error);
            }
        }

        public static ExecutionResponse Mapear(this ServiceAbstractions.NFeInfoIntermediador self, CALVONO_CONSUMER_DATA.NFINFOINTERMED dest)
        {
            try
            {
                self.CopyPropertiesTo(dest);
                return new ExecutionResponse();
            }
            catch (Exception error)
            {
                return new ExecutionResponse(error);
            }
        }

        public static ExecutionResponse Mapear(this ServiceAbstractions.NFeReferencia self, CALVONO_CONSUMER_DATA.NFREFERENCIA dest)
        {
            try
            {
                self.CopyPropertiesTo(dest);
                return new ExecutionResponse();
            }
            catch (Exception error)
            {
                return new ExecutionResponse(error);
            }
        }
        #endregion

        #region Map From Entity to Model
        /// <summary>
        /// Each Criar overload starts from a new default-constructed model, so a model property
        /// that the copy does not set keeps its default value.
        /// </summary>
        public static SingleResponse<NFeInfo> Criar(this CALVONO_CONSUMER_DATA.NFINFO self)
        {
            try
            {
                var dest = new NFeInfo();
                self.CopyPropertiesTo(dest);
                // On success the new model is wrapped in the response and can be read through
                // Model.
                return new SingleResponse<NFeInfo>(dest);
            }
            catch (Exception error)
            {
                // On failure the partly filled model is dropped and only the exception is
                // returned.
                return new SingleResponse<NFeInfo>(error);
            }
        }

        public static SingleResponse<ServiceAbstractions.NFeItem> Criar(this CALVONO_CONSUMER_DATA.NFITEM self)
        {
            try
            {
                var dest = new ServiceAbstractions.NFeItem();
                self.CopyPropertiesTo(dest);
                return new SingleResponse<ServiceAbstractions.NFeItem>(dest);
            }
            catch (Exception error)
            {
                return new SingleResponse<ServiceAbstractions.NFeItem>(error);
            }
        }

        public static SingleResponse<ServiceAbstractions.NFeItemIcms> Criar(this CALVONO_CONSUMER_DATA.NFITEMICMS self)
        {
            try
            {
                var dest = new ServiceAbstractions.NFeItemIcms();
                self.CopyPropertiesTo(dest);
                return new SingleResponse<ServiceAbstractions.NFeItemIcms>(dest);
            }
            catch (Exception error)
            {
                return new SingleResponse<ServiceAbstractions.NFeItemIcms>(error);
            }
        }

        public static SingleResponse<ServiceAbstractions.NFeItemPis> Criar(this CALVONO_CONSUMER_DATA.NFITEMPIS self)
        {
            try
            {
                var dest = new ServiceAbstractions.NFeItemPis();
                self.CopyPropertiesTo(dest);
                return new SingleResponse<ServiceAbstractions.NFeItemPis>(dest);
            }
            catch (Exception error)
            {
                return new SingleResponse<ServiceAbstractions.NFeItemPis>(error);
            }
        }

        public static SingleResponse<ServiceAbstractions.NFeItemCofins> Criar(this CALVONO_CONSUMER_DATA.NFITEMCOFINS self)
        {
            try
            {
                var dest = new ServiceAbstractions.NFeItemCofins();
                self.CopyPropertiesTo(dest);
                return new SingleResponse<ServiceAbstractions.NFeItemCofins>(dest);
            }
            catch (Exception error)
            {
                return new SingleResponse<ServiceAbstractions.NFeItemCofins>(error);
            }
        }

        public static SingleResponse<ServiceAbstractions.NFePagamento> Criar(this CALVONO_CONSUMER_DATA.NFPAGAMENTO self)
        {
            try
            {
                var dest = new ServiceAbstractions.NFePagamento();
                self.CopyPropertiesTo(dest);
                return new SingleResponse<ServiceAbstractions.NFePagamento>(dest);
            }
            catch (Exception error)
            {
                return new SingleResponse<ServiceAbstractions.NFePagamento>(error);
            }
        }

        /// <summary>
        /// Converts only the recipient row. CriarTudo calls this only after it finds a non-null
        /// NFINFODEST.
        /// </summary>
        public static SingleResponse<NFeInfoDestinatario> Criar(this CALVONO_CONSUMER_DATA.NFINFODEST self)
        {
            try
            {
                var dest = new NFeInfoDestinatario();
                self.CopyPropertiesTo(dest);
                return new SingleResponse<NFeInfoDestinatario>(dest);
            }
            catch (Exception error)
            {
                return new SingleResponse<NFeInfoDestinatario>(error);
            }
        }

        public static SingleResponse<ServiceAbstractions.NFeInfoIntermediador> Criar(this CALVONO_CONSUMER_DATA.NFINFOINTERMED self)
        {
            try
            {
                var dest = new ServiceAbstractions.NFeInfoIntermediador();
                self.CopyPropertiesTo(dest);
                return new SingleResponse<ServiceAbstractions.NFeInfoIntermediador>(dest);
            }
            catch (Exception error)
            {
                return new SingleResponse<ServiceAbstractions.NFeInfoIntermediador>(error);
            }
        }

        public static SingleResponse<ServiceAbstractions.NFeReferencia> Criar(this CALVONO_CONSUMER_DATA.NFREFERENCIA self)
        {
            try
            {
                var dest = new ServiceAbstractions.NFeReferencia();
                self.CopyPropertiesTo(dest);
                return new SingleResponse<ServiceAbstractions.NFeReferencia>(dest);
            }
            catch (Exception error)
            {
                return new SingleResponse<ServiceAbstractions.NFeReferencia>(error);
            }
        }

        /// <summary>
        /// Coleta todo o conteúdo da NF sem dependência do Contexto de Dados (NÃO lazy, em-si-mesmo/in-itself)
        /// Obs.: Dependência em código para carregar todos os elementos necessários segue com a suposição de que as
        ///       coleções de navegação lazy do Entity Framework já vieram carregadas da consulta que
        ///       produziu o objeto NFINFO passado como parâmetro de entrada
        /// </summary>
        public static SingleResponse<NFeInfo> CriarTudo(this CALVONO_CONSUMER_DATA.NFINFO self)
        {
            // Converts the header first, so all later steps add to a model that already holds the
            // NFINFO scalar fields. A failed header conversion is returned as is, because its type
            // already matches.
            var result = self.Criar();
            if (!result.Success) return result;
            var dest = result.Model;

            // For each NFITEM, the item and then its ICMS, PIS and COFINS rows are converted, in
            // that order. The tax rows are read without a null check, unlike the recipient and
            // intermediary further down. For example, an invoice with 2 items and 1 payment makes
            // 1 header conversion, 2×4 item conversions and 1 payment conversion, for 10 in total,
            // plus one each for a recipient or intermediary if present.
            foreach (var item in self.NFITEM)
            {
                var itemResult = item.Criar();
                // A failure is passed on through ToSingleResponse<NFeInfo>, so the caller receives
                // a failure typed for the whole invoice. Everything built up to that point is
                // discarded.
                if (!itemResult.Success) return itemResult.ToSingleResponse<NFeInfo>();
                var destItem = itemResult.Model;

                var icmsResult = item.NFITEMICMS.Criar();
                if (!icmsResult.Success) return icmsResult.ToSingleResponse<NFeInfo>();
                // Each tax model is attached to its item before the item is added to Itens. An
                // item in the result therefore always has its Icms, Pis and Cofins set.
                destItem.Icms = icmsResult.Model;

                var pisResult = item.NFITEMPIS.Criar();
                if (!pisResult.Success) return pisResult.ToSingleResponse<NFeInfo>();
                destItem.Pis = pisResult.Model;

                var cofinsResult = item.NFITEMCOFINS.Criar();
                if (!cofinsResult.Success) return cofinsResult.ToSingleResponse<NFeInfo>();
                destItem.Cofins = cofinsResult.Model;

                // Items are added in the order the NFITEM collection enumerates them.
                dest.Itens.Add(destItem);
            }

            // Payments are converted the same way as items, but have no child rows. The first
            // payment that fails ends the whole conversion.
            foreach (var pagto in self.NFPAGAMENTO)
            {
                var pagtoResult = pagto.Criar();
                if (!pagtoResult.Success) return pagtoResult.ToSingleResponse<NFeInfo>();

                dest.Pagamentos.Add(pagtoResult.Model);
            }

            // The recipient is optional. When NFINFODEST is null, Destinatario is left as the new
            // NFeInfo constructed it.
            if (self.NFINFODEST != null)
            {
                var destResult = self.NFINFODEST.Criar();
                if (!destResult.Success) return destResult.ToSingleResponse<NFeInfo>();
                dest.Destinatario = destResult.Model;
            }

            // The intermediary is optional in the same way. Its failure ends the conversion just
            // like any other step.
            if (self.NFINFOINTERMED != null)
            {
                var intermedResult = self.NFINFOINTERMED.Criar();
                if (!intermedResult.Success) return intermedResult.ToSingleResponse<NFeInfo>();
                dest.Intermediador = intermedResult.Model;
            }

            // Referenced documents are converted last. A failure here still discards the items and
            // payments already built.
            foreach (var refer in self.NFREFERENCIA)
            {
                var referResult = refer.Criar();
                if (!referResult.Success) return referResult.ToSingleResponse<NFeInfo>();

                dest.Referencias.Add(referResult.Model);
            }


            // Reached only when every step succeeded, so the returned graph is complete as far as
            // the loaded navigation properties allow.
            return new SingleResponse<NFeInfo>(dest);
        }
        #endregion 

    }
}
