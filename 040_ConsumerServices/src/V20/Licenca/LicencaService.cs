/*
 * Reads and stores locally held licensing data. RetornarMeldaNiaAuth turns a prefixed, encrypted
 * text setting into a MeldaniaAuthDto: it strips the prefix, decrypts with CryptoLegado,
 * Base64-decodes the result and deserializes the JSON. RetornaPacoteLocal and SalvarPacote map
 * between the KEYDATA row reached through Options.Unit and an SPackage, and SalvarPacote clears
 * any existing row before inserting. LimparChaves empties that store. Every method catches its
 * failures, logs them and returns them inside a response object instead of throwing.
 */
#pragma warning disable

using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.Common.Db;
using Consumer.ServiceAbstractions.Services;
using Newtonsoft.Json;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Gestor.Dto;
using System;
using Consumer.ServiceAbstractions.Services.Licenca;
using Consumer.ServiceAbstractions.Services.Licenca.LicencaModels;
using CALVONO.Common;
using CALVONO.Gestor.Services;
using System.Collections.Generic;
using Consumer.Utils.Extensions.Logging;

namespace Consumer.Services.V20.Licenca
{
    public class LicencaService : ServiceUnit, ILicencaService
    {

        public SingleResponse<MeldaniaAuthDto> RetornarMeldaNiaAuth()
        {
            try
            {
                //consultar as configurações de token (meldania) 
                var retorno = SrvFactory.CriarConfiguracaoTextoService().RetornarConfiguracao(ServiceAbstractions.Services.Configuracoes.ConfiguracaoTextoModels.ConfiguracoesTexto.MeldaNiaAuth).Model;

                // A missing setting, or one without the expected prefix, returns a response
                // carrying a message rather than an exception, so callers can tell an absent
                // setting apart from a decoding failure.
                if (retorno is null || !retorno.StartsWith(LicencaValores.TokemMD))
                    return new SingleResponse<MeldaniaAuthDto>(true, "Dados MeldaniaAuthID não encontrados.");

                // Removes exactly the prefix length. The remaining text is decrypted first and
                // then Base64-decoded, in that order.
                var currentToken = retorno.Remove(0, LicencaValores.TokemMD.Length);
                
                CryptoLegado _crypt = new CryptoLegado(SecurityKeys.K1, SecurityKeys.K2, SecurityKeys.K3, SecurityKeys.DelimitadorEsquerda, SecurityKeys.DelimitadorDireita);
                var dadosDescriptados = _crypt.Desencriptar(currentToken);

                //decode 64 base
                var strDecodificada = CALVONO.Common.Helper.Base64Decode(dadosDescriptados);

                // desserializar e retornar
                return new SingleResponse<MeldaniaAuthDto>(JsonConvert.DeserializeObject<MeldaniaAuthDto>(strDecodificada));
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                // Decryption, Base64 and JSON errors all end up here and are returned wrapped in
                // the response.
                return new SingleResponse<MeldaniaAuthDto>(ex);
            }
        }

        public SingleResponse<SPackage> RetornaPacoteLocal()
        {
            try
            {
                KEYDATA key = Options.Unit.KeyData.GetFirst();
                // An empty key store is signalled through DBKeyNotFoundException. The catch below
                // then only logs a plain error and returns an empty response, while any other
                // failure is returned as an exception response.
                if (key == null)
                    throw new DBKeyNotFoundException("Dados do pacote vazios.");

                // The field mapping is ACE to LI, RJK to RK, SRK to SRK and SSC onto the package.
                // SalvarPacote applies the reverse mapping, so the two must change together.
                SContainer cont = new SContainer()
                {
                    LI = key.ACE,
                    RK = key.RJK,
                    SRK = key.SRK
                };
                SPackage pkg = new SPackage()
                {
                    SContainer = cont,
                    SSC = key.SSC
                };

                return new SingleResponse<SPackage>(pkg);

            }
            catch (DBKeyNotFoundException ex)
            {
                Logger?.WriteError(ex.Message);
                return new SingleResponse<SPackage>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<SPackage>(ex);
            }
        }

        public IExecutionResponse SalvarPacote(SPackage pkg)
        {
            try
            {
                KEYDATA key = Options.Unit.KeyData.GetFirst();
                // An existing row is cleared first. The block that follows is not conditional and
                // inserts the new row whether or not a row existed.
                if (key != null)
                {
                    Options.Unit.KeyData.Limpar();
                }
                {
                    // UPD records the local time of this save.
                    key = new KEYDATA()
                    {
                        ACE = pkg.SContainer.LI,
                        RJK = pkg.SContainer.RK,
                        SRK = pkg.SContainer.SRK,
                        SSC = pkg.SSC,
                        UPD = DateTime.Now
                    };
                    Options.Unit.KeyData.Inserir(key);
                }

                // This runs only after the insert succeeded, because any exception above jumps
                // straight to the catch blocks.
                SrvFactory.CriarConfiguracaoService().Salvar(ParametrosEnum.ChecarAtivacaoAssinaturaGratis15Dias, false);

                return new ExecutionResponse();
            }
            catch (DBKeyNotFoundException ex)
            {
                Logger?.WriteError(ex.Message);
                // Failures are returned as SingleResponse<SPackage>, which this method's
                // IExecutionResponse return type accepts.
                return new SingleResponse<SPackage>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<SPackage>(ex);
            }
        }

        public IExecutionResponse LimparChaves()
        {
            try
            {
                // After clearing, RetornaPacoteLocal finds no row and returns an empty response
                // until SalvarPacote stores a package again.
                Options.Unit.KeyData.Limpar();
                return new ExecutionResponse();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<SPackage>(ex);
            }
        }

    }
}
#pragma warning restore
