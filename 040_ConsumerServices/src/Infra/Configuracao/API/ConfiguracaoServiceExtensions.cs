/*
 * Groups related ConfiguracaoService parameters into small models and saves them back, one
 * parameter per call. Readers fetch each parameter with RetornarConfiguracao and, on the first
 * failed result, throw a ResponseException that their own catch turns into a failed response, so
 * later parameters are not read. Savers write parameters in a fixed order with no rollback, so a
 * failure midway leaves the earlier ones saved. Other helpers list which cloud backup tokens are
 * set and blank a fixed set of integration credentials.
 */
using Consumer.CommonObjects.Responses;
using Consumer.Services.Config;
using Consumer.Common.Idiomas;
using CALVONO.Common;
using System;
using System.Collections.Generic;

namespace Consumer.Services.Infra.Configuracao.API
{
    public static class ConfiguracaoServiceExtensions
    {
        public static SingleResponse<AppEntregadorModel> ObterConfiguracoesAppEntregador(this ConfiguracaoService self)
        {
            SingleResponse<AppEntregadorModel> retorno;

            try
            {
                // Read order matters for errors: if the switch fails, the identifier is never
                // fetched and the caller sees the switch's failure.
                SingleResponse<bool> ativoResult = self.RetornarConfiguracao<bool>(ParametrosEnum.AppEntregadorAtivo);
                if (!ativoResult.Success)
                    throw new ResponseException(ativoResult);

                SingleResponse<string> identificadorResult = self.RetornarConfiguracao<string>(ParametrosEnum.AppEntregadorRestaurantId);
                if (!identificadorResult.Success)
                    throw new ResponseException(identificadorResult);

                var model = new AppEntregadorModel()
                {
                    Ativo = ativoResult.Model,
                    Identificador = identificadorResult.Model,
                };

                retorno = new SingleResponse<AppEntregadorModel>(model);
            }
            catch (Exception ex)
            {
                // Any exception, including the ResponseException above, becomes a failed response
                // instead of escaping to the caller.
                retorno = new SingleResponse<AppEntregadorModel>(ex);
            }

            return retorno;
        }

        public static SingleResponse<IdiomaModel> ObterConfiguracoesRegiao(this ConfiguracaoService self)
        {
            SingleResponse<IdiomaModel> retorno;

            try
            {
                // Both culture strings come back as stored; nothing here checks their content.
                SingleResponse<string> formatoResult = self.RetornarConfiguracao<string>(ParametrosEnum.CulturaFormato);
                if (!formatoResult.Success)
                    throw new ResponseException(formatoResult);

                SingleResponse<string> interfaceResult = self.RetornarConfiguracao<string>(ParametrosEnum.CulturaInterface);
                if (!interfaceResult.Success)
                    throw new ResponseException(interfaceResult);

                var model = new IdiomaModel()
                {
                    Formato = formatoResult.Model,
                    Interface = interfaceResult.Model,
                };

                retorno = new SingleResponse<IdiomaModel>(model);
            }
            catch (Exception ex)
            {
                retorno = new SingleResponse<IdiomaModel>(ex);
            }

            return retorno;
        }

        public static ExecutionResponse SalvarConfiguracoesRegiao(this ConfiguracaoService self, IdiomaModel model)
        {
            ExecutionResponse retorno;
            try
            {
                // Formato is written before Interface; if Interface fails, the new Formato stays
                // saved.
                IExecutionResponse formatoResult = self.Salvar(ParametrosEnum.CulturaFormato, model.Formato);
                if (!formatoResult.Success)
                    throw new ResponseException(formatoResult);

                IExecutionResponse interfaceResult = self.Salvar(ParametrosEnum.CulturaInterface, model.Interface);
                if (!interfaceResult.Success)
                    throw new ResponseException(interfaceResult);

                retorno = new ExecutionResponse();
            }
            catch (Exception ex)
            {
                // The failure is returned as a SingleResponse built from the exception, which the
                // ExecutionResponse return type accepts.
                retorno = new SingleResponse<IdiomaModel>(ex);
            }

            return retorno;
        }

        public static ListResponse<string> VerificarBackupNuvemConfigurado(this ConfiguracaoService self)
        {
            ListResponse<string> retorno;
            List<string> servicosConfigurados = new List<string>();
            try
            {
                // Success is not checked here; only whether the returned value is null or empty
                // decides if the service counts as configured.
                SingleResponse<string> token = self.RetornarConfiguracao<string>(ParametrosEnum.TokenDropBox);
                if (!string.IsNullOrEmpty(token.Model))
                    servicosConfigurados.Add(ParametrosEnum.TokenDropBox.Parametro);

                SingleResponse<string> refresh = self.RetornarConfiguracao<string>(ParametrosEnum.GmailRefreshToken);
                if (!string.IsNullOrEmpty(refresh.Model))
                    servicosConfigurados.Add(ParametrosEnum.GmailRefreshToken.Parametro);

                // Example: with only the refresh token set, the result is a one-item list holding
                // GmailRefreshToken.Parametro; with neither set, it is an empty list, still a
                // success.
                retorno = new ListResponse<string>(servicosConfigurados);
            }
            catch (Exception ex)
            {
                retorno = new ListResponse<string>(ex);
            }

            return retorno;
        }

        public static SingleResponse<IvaConfigModel> ObterConfiguracoesIva(this ConfiguracaoService self)
        {
            SingleResponse<IvaConfigModel> retorno;

            try
            {
                // Same read-and-throw pattern as the delivery app settings, with the percentage
                // read as a decimal.
                SingleResponse<bool> ativoResult = self.RetornarConfiguracao<bool>(ParametrosEnum.IvaHabilitado);
                if (!ativoResult.Success)
                    throw new ResponseException(ativoResult);

                SingleResponse<decimal> identificadorResult = self.RetornarConfiguracao<decimal>(ParametrosEnum.IvaPercentual);
                if (!identificadorResult.Success)
                    throw new ResponseException(identificadorResult);

                var model = new IvaConfigModel()
                {
                    Ativo = ativoResult.Model,
                    Percentual = identificadorResult.Model,
                };

                retorno = new SingleResponse<IvaConfigModel>(model);
            }
            catch (Exception ex)
            {
                retorno = new SingleResponse<IvaConfigModel>(ex);
            }

            return retorno;
        }

        public static IExecutionResponse SalvarConfiguracoesIva(this ConfiguracaoService self, IvaConfigModel model)
        {
            // No try/catch here: a failed Salvar result is returned as is, while an exception from
            // Salvar reaches the caller; the switch is stored as "True" or "False".
            IExecutionResponse retorno = self.Salvar(ParametrosEnum.IvaHabilitado, model.Ativo.ToString());
            if (!retorno.Success)
                return retorno;

            // decimal.ToString uses the current culture, so 12.5 is stored as "12,5" under pt-BR
            // and "12.5" under the invariant culture; if this write fails, the switch saved above
            // stays.
            retorno = self.Salvar(ParametrosEnum.IvaPercentual, model.Percentual.ToString());
            if (!retorno.Success)
                return retorno;

            retorno = new ExecutionResponse();
            return retorno;
        }


        /// <summary>
        /// Blanks twelve stored tokens, keys and credentials and sets FazerBackupAoSair to "false".
        /// The Salvar results are not checked, and a success response is returned whatever they
        /// were; an exception from Salvar still escapes.
        /// </summary>
        public static IExecutionResponse LimparTrocaAssinatura(this ConfiguracaoService self)
        {
            self.Salvar(ParametrosEnum.TokenDropBox, "");
            self.Salvar(ParametrosEnum.ChaveLocalGoogleMapsApi, "");
            self.Salvar(ParametrosEnum.GmailRefreshToken, "");
            self.Salvar(ParametrosEnum.PaymentHubUserToken, "");
            self.Salvar(ParametrosEnum.PixOnlineToken, "");
            self.Salvar(ParametrosEnum.FazerBackupAoSair, "false");
            self.Salvar(ParametrosEnum.SmsUsuario, "");
            self.Salvar(ParametrosEnum.SmsSenha, "");
            self.Salvar(ParametrosEnum.OneSignalAppId, "");
            self.Salvar(ParametrosEnum.OneSignalRestApiKey, "");
            self.Salvar(ParametrosEnum.MdCodigoCardapio, "");
            self.Salvar(ParametrosEnum.ChatBotChatGptToken, "");
            self.Salvar(ParametrosEnum.ChatBotChatGptIdAssistente, "");
            return new ExecutionResponse();
        }
    }
}
