/*
 * Splits a phone number string into country code, area code and two subscriber parts, and formats
 * those parts back into search strings. CriarEstruturaTelefone supplies two fixed layouts and
 * delegates to CriarEstrutura, which picks a layout by length and cuts the string from its right
 * end. Every public method returns a SingleResponse and turns exceptions into a failed response
 * instead of throwing.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Crm.Fone;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common.Extensions;
using System;
using System.Linq;

namespace Consumer.Services.V20.Crm
{
    public static class FoneService
    {
        /// <summary>
        /// Cuts telefone from the right: first the last NumeroTelefoneDireita characters, then
        /// NumeroTelefoneEsquerda before them, then CodigoArea. Whatever remains at the start
        /// becomes CodigoPais. With parts of 4, 5 and 2 and an 11-character string, the parts are
        /// characters 7–10, 2–6 and 0–1, and CodigoPais is empty.
        /// </summary>
        private static SingleResponse<NumeroFone> CriarEstrutura(string telefone, EstruturaFone[] estruturas)
        {
            try
            {
                // A null or empty number is rejected before any layout is chosen, and it is
                // reported through the generic exception handler, not the out-of-range one.
                if (string.IsNullOrEmpty(telefone))
                {
                    throw new ArgumentException("telefone inválido.");
                }

                int tamanhofone = telefone.Length;

                // An exact length match wins; otherwise the first structure longer than the number
                // whose area code and subscriber parts fit in it is used, so a short number can still fit.
                var estrutura = estruturas.Where(r => r.Tamanho == tamanhofone).FirstOrDefault();

                if (estrutura == null)
                {
                    // If no longer layout has parts that fit, the first longer layout is used
                    // anyway. Slicing with it can then ask for a negative start index, which the
                    // out-of-range handler below reports.
                    estrutura = estruturas.Where(r => r.Tamanho > tamanhofone && r.NumeroTelefoneDireita + r.NumeroTelefoneEsquerda + r.CodigoArea <= tamanhofone).FirstOrDefault()
                        ?? estruturas.Where(r => r.Tamanho > tamanhofone).FirstOrDefault();
                }

                if (estrutura == null)
                {
                    throw new ArgumentException("estruturas inválido.");
                }

                NumeroFone numeroFone = new NumeroFone();

                // countStrFone is the start index of the current part and moves left by each
                // part's length.
                int countStrFone = tamanhofone - estrutura.NumeroTelefoneDireita;

                numeroFone.NumeroTelefoneDireita = telefone.Substring(countStrFone, estrutura.NumeroTelefoneDireita);

                countStrFone = countStrFone - estrutura.NumeroTelefoneEsquerda;

                numeroFone.NumeroTelefoneEsquerda = telefone.Substring(countStrFone, estrutura.NumeroTelefoneEsquerda);

                countStrFone = countStrFone - estrutura.CodigoArea;

                numeroFone.CodigoArea = telefone.Substring(countStrFone, estrutura.CodigoArea);

                numeroFone.CodigoPais = telefone.Substring(0, countStrFone);

                return new SingleResponse<NumeroFone>(numeroFone);
            }
            catch (ArgumentOutOfRangeException argout)
            {
                var message = string.Format("Número de telefone inválido: '{0}'", telefone);
                return new SingleResponse<NumeroFone>(argout, message);
            }
            catch (Exception ex)
            {
                return new SingleResponse<NumeroFone>(ex);
            }
        }

        /// <summary>
        /// Only the two layouts built here are searched, in this order, and every outcome,
        /// including a failed split, is returned as a response.
        /// </summary>
        public static SingleResponse<NumeroFone> CriarEstruturaTelefone(string telefone)
        {
            EstruturaFone[] estruturas = new EstruturaFone[]
            {
                new EstruturaFone(13, 4, 5, 2, 2),
                new EstruturaFone(12, 4, 4, 2, 2)
            };

            try
            {
                var numeroFone = CriarEstrutura(telefone, estruturas);
                numeroFone.ThrowWhenFalse();

                var item = numeroFone.Model;

                // A successful inner response that has no Model is still treated as invalid input.
                if (item is null)
                {
                    throw new CommonObjects.RuleValidationException("Número de telefone inválido: " + telefone);
                }

                return new SingleResponse<NumeroFone>(item);
            }
            catch (ResponseException ex)
            {
                return ex.Response.ToSingleResponse<NumeroFone>();
            }
            catch (CommonObjects.RuleValidationException rex)
            {
                return new SingleResponse<NumeroFone>(false, rex.Message);
            }
            catch (Exception ex)
            {
                return new SingleResponse<NumeroFone>(ex);
            }
        }

        /// <summary>
        /// Formats the area code and subscriber parts as "(area) left-right" and drops the country
        /// code; area 11, left 98765 and right 4321 give "(11) 98765-4321".
        /// </summary>
        public static SingleResponse<string> CriarFonePesquisa(NumeroFone fone)
        {
            try
            {
                if (fone is null)
                {
                    // string.Format renders the null fone as an empty string, so the message ends
                    // after the colon.
                    throw new CommonObjects.RuleValidationException(string.Format("Número de telefone inválido: {0}", fone));
                }

                return new SingleResponse<string>($"({fone.CodigoArea}) {fone.NumeroTelefoneEsquerda}-{fone.NumeroTelefoneDireita}");
            }
            catch (ResponseException ex)
            {
                return ex.Response.ToSingleResponse<string>();
            }
            catch (CommonObjects.RuleValidationException rex)
            {
                return new SingleResponse<string>(false, rex.Message);
            }
            catch (Exception ex)
            {
                return new SingleResponse<string>(ex);
            }
        }

        public static SingleResponse<string> CriarFonePesquisaParcial(NumeroFone fone)
        {
            try
            {
                if (fone is null)
                {
                    throw new CommonObjects.RuleValidationException(string.Format("Número de telefone inválido: {0}", fone));
                }

                // Leaves out the country and area codes, passes the left part through
                // LadoDireito(4), and joins the result to the right part with a hyphen.
                return new SingleResponse<string>(fone.NumeroTelefoneEsquerda.LadoDireito(4) + "-" + fone.NumeroTelefoneDireita);
            }
            catch (ResponseException ex)
            {
                return ex.Response.ToSingleResponse<string>();
            }
            catch (CommonObjects.RuleValidationException rex)
            {
                return new SingleResponse<string>(false, rex.Message);
            }
            catch (Exception ex)
            {
                return new SingleResponse<string>(ex);
            }
        }
    }
}
