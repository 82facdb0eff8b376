using Consumer.CommonObjects.Responses;
using CALVONO.Common.Extensions;
using System;
using System.Collections.Generic;

namespace CALVONO.Common.CepEndereco
{
    /// <summary>
    /// A interface ICepEnderecoProvider e a classe CepEnderecoService foram criadas para facilitar a obtenção do endereço por cep.
    /// É possível usar um dos WS disponíveis:
    /// - CALVONO.Common.CepEndereco.Correios
    /// - CALVONO.Common.CepEndereco.RepublicaVirtual
    /// - CALVONO.Common.CepEndereco.ViaCep
    /// 
    /// Todos estes 3 providers implementam a interface ICepEnderecoProvider.
    /// 
    /// A classe CepEnderecoService é apenas um helper para facilitar a 
    /// obtenção do objeto indepente de qual WS seja selecionado.
    /// 
    /// Se  não informado, o objeto passa por todos os 3 WS.
    /// </summary>
    public class CepEnderecoService
    {
        /// <summary>
        /// New provider instances are created on every lookup, in the order they are tried.
        /// </summary>
        List<ICepEnderecoProvider> CriarListaPadrao()
        {
            return new List<ICepEnderecoProvider>
            {
                new Correios(),
                new RepublicaVirtual(),
                new ViaCep(),
            };
        }

        List<ICepEnderecoProvider> CriarListaViaCepPrimeiro()
        {
            return new List<ICepEnderecoProvider>
            {
                new ViaCep(),
                new Correios(),
                new RepublicaVirtual(),
            };
        }

        /// <summary>
        /// The first successful provider wins and the rest are skipped. If all fail, the last
        /// provider's response is returned. An empty list returns null, and a provider returning
        /// null throws here.
        /// </summary>
        SingleResponse<EnderecoWsModel> ConsultarCep(string cep, List<ICepEnderecoProvider> lista)
        {
            SingleResponse<EnderecoWsModel> model = null;

            foreach (var iProvider in lista)
            {
                model = iProvider.RetornaEnderecoPorCep(cep);
                if (model.Success)
                {
                    break;
                }
            }

            return model;
        }

        /// <summary>
        /// Executa a consulta pelos WS na seguinte ordem:
        /// - CALVONO.Common.CepEndereco.Correios
        /// - CALVONO.Common.CepEndereco.RepublicaVirtual
        /// - CALVONO.Common.CepEndereco.ViaCep
        /// </summary>
        public SingleResponse<EnderecoWsModel> RetornaEnderecoPorCep(string cep)
        {
            return RetornaEnderecoPorCep(cep, true);
        }

        /// <summary>
        /// Executa a consulta de várias maneiras:
        /// <para>1) Caso usarPadrao seja true. Executa a consulta pelos WS na seguinte ordem:</para>
        /// - CALVONO.Common.CepEndereco.Correios
        /// - CALVONO.Common.CepEndereco.RepublicaVirtual
        /// - CALVONO.Common.CepEndereco.ViaCep
        /// <para>2) Caso usarPadrao seja false. Executa a consulta pelos WS na seguinte ordem:</para>
        /// - CALVONO.Common.CepEndereco.ViaCep
        /// - CALVONO.Common.CepEndereco.Correios
        /// - CALVONO.Common.CepEndereco.RepublicaVirtual
        /// </summary>
        public SingleResponse<EnderecoWsModel> RetornaEnderecoPorCep(string cep, bool usarPadrao)
        {
            SingleResponse<EnderecoWsModel> model = null;

            // Invalid CEPs are rejected before any provider is called.
            if (!ValidarCep(cep))
            {
                model = new SingleResponse<EnderecoWsModel>
                {
                    ErrorMessage = "CEP inválido.",
                    Success = false
                };
            }
            else
            {
                List<ICepEnderecoProvider> lista;
                if (usarPadrao)
                {
                    lista = CriarListaPadrao();
                }
                else
                {
                    lista = CriarListaViaCepPrimeiro();
                }

                model = ConsultarCep(cep, lista);
            }

            // A provider Message replaces ErrorMessage entirely. Otherwise the error gets a
            // prefix, so an invalid CEP reads "Não foi possível obter o CEP online.\n\nCEP
            // inválido."
            if (!model.Success)
            {
                if (!String.IsNullOrEmpty(model.Message))
                {
                    model.ErrorMessage = model.Message;
                }
                else
                {
                    model.ErrorMessage = "Não foi possível obter o CEP online.\n\n" + model.ErrorMessage;
                }
            }

            return model;
        }

        /// <summary>
        /// Usa o WS direintamente
        /// </summary>
        public SingleResponse<EnderecoWsModel> RetornaEnderecoPorCep(string cep, EnderecoWsProvider provider)
        {
            SingleResponse<EnderecoWsModel> model = null;

            if (!ValidarCep(cep))
            {
                model = new SingleResponse<EnderecoWsModel>
                {
                    ErrorMessage = "CEP inválido.",
                    Success = false
                };
            }
            else
            {
                switch (provider)
                {
                    case EnderecoWsProvider.Correios:
                        model = new Correios().RetornaEnderecoPorCep(cep);
                        break;
                    case EnderecoWsProvider.RepublicaVirtual:
                        model = new RepublicaVirtual().RetornaEnderecoPorCep(cep);
                        break;
                    case EnderecoWsProvider.ViaCep:
                        model = new ViaCep().RetornaEnderecoPorCep(cep);
                        break;
                    // Any enum value other than the three providers ends up here.
                    default:
                        model = new SingleResponse<EnderecoWsModel>
                        {
                            ErrorMessage = "Provedor de serviço de localização de endereço inválido",
                            Success = false
                        };
                        break;
                }
            }

            if (!model.Success)
            {
                if (!String.IsNullOrEmpty(model.Message))
                {
                    model.ErrorMessage = model.Message;
                }
                else
                {
                    model.ErrorMessage = "Não foi possível obter o CEP online.\n\n" + model.ErrorMessage;
                }
            }

            return model;
        }

        /// <summary>
        /// True only when cep is not empty and Helper.RetornaNumerosApenas returns exactly 8
        /// characters for it.
        /// </summary>
        public bool ValidarCep(string cep)
        {
            if (!String.IsNullOrEmpty(cep) && Helper.RetornaNumerosApenas(cep).Length == 8)
            {
                return true;
            }

            return false;
        }
    }
}
