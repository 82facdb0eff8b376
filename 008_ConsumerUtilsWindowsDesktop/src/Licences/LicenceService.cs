/*
 * Reads the local licence package through a service that the factory creates, decrypts it with a
 * licence manager built from fixed security keys, and wraps the decrypted signature or any failure
 * in a SingleResponse. Failures are logged through the factory's logger when one is set, and each
 * exception type maps to its own kind of response.
 */
using System;
using System.Net.NetworkInformation;
using CALVONO.Gestor.Dto;
using CALVONO.Gestor.Services;
using CALVONO.Common;
using Consumer.ServiceAbstractions.Services;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Responses;
using Consumer.CommonObjects;
using Consumer.Utils.Extensions.Logging;

namespace Consumer.Utils.WindowsDesktop.Licences
{
    public class LicenceService
    {
        

        public static GerenciadorDeLicenca CriarGerenciadorLicenca()
        {
            // A new manager is built on every call from the SecurityKeys values plus an empty last
            // argument, so no instance is shared between callers.
            return new GerenciadorDeLicenca(SecurityKeys.K1, SecurityKeys.K2, SecurityKeys.K3, SecurityKeys.DelimitadorEsquerda, SecurityKeys.DelimitadorDireita, "");
        }

        private static AssinaturaCompletaDto ConverterPacoteAssinatura(SPackage pkg)
        {
            AssinaturaCompletaDto result = null;

            if (pkg == null)
            {
                return result;
            }

            // pkg.SContainer must be set, since its BRK value is read directly and passed along
            // with the package for decryption.
            result = CriarGerenciadorLicenca().ObterLicencaDescriptografada(pkg, pkg.SContainer.BRK);
            
            return result;
        }

        public static AssinaturaCompletaDto CriarAssinatura(SPackage pkg)
        {
            if (pkg == null)
            {
                return null;
            }

            return ConverterPacoteAssinatura(pkg);
        }

        public static SingleResponse<AssinaturaCompletaDto> ObterAssinatura(IServiceFactory factory)
        {
            SingleResponse<AssinaturaCompletaDto> result;

            try
            {
                var response = factory.CriarLicencaService(null).RetornaPacoteLocal();
                // A failed response stops here, before Model is read; the catch blocks below turn
                // each exception type back into a response.
                response.ThrowWhenFalse();

                if (response.Model == null)
                {
                    factory.Logger?.WriteError("Não foi possível determinar o conteudo do pacote.");
                    // This passes true, while the generic catch passes false, so a missing package
                    // is not reported the same way as an unexpected error.
                    return (new SingleResponse<AssinaturaCompletaDto>(true, "Não foi possível obter a assinatura Premium do Consumer."));
                }

                result = new SingleResponse<AssinaturaCompletaDto>(ConverterPacoteAssinatura(response.Model));

            }
            catch (ResponseException e)
            {
                // The exception carries the service's own response, which is logged and then
                // retyped so its status and messages reach the caller.
                factory.Logger?.WriteResponse(e.Response);
                result = e.Response.ToSingleResponse<AssinaturaCompletaDto>();
            }
            catch (RuleValidationException e)
            {
                factory.Logger?.WriteError(e.Message);
                // The exception itself goes into the response, so its validation message is kept.
                result = new SingleResponse<AssinaturaCompletaDto>(e);
            }
            catch (Exception e)
            {
                factory.Logger?.WriteException(e);
                // The full exception is logged, but the caller only sees a generic message.
                result = new SingleResponse<AssinaturaCompletaDto>(false, "Ocorreu um erro ao obter assinatura.");
            }

            return result;
        }
    }
}
