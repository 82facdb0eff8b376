using System;
using System.Net;
using System.IO;
using System.Xml;

namespace CALVONO.Common
{
    public static class WebServiceSoapHelper
    {
        /// <summary>
        /// Método que invoca o WebService SOAP
        /// </summary>
        /// <param name="url">Endereço do wsdz</param>
        /// <param name="soapEnvelop">Envelope SOAP</param>
        /// <returns>String com retorno do Webservice</returns>
        public static string CallWebService(string url,
                   string soapEnvelop)
        {
            //cria objeto que representa o SOAP Envelope
            XmlDocument soapEnvelopeXml = CreateSoapEnvelope(soapEnvelop);

            //cria objeto que representa o Web Request (content-type, accept, method) que será enviado para o WebService
            HttpWebRequest webRequest = CreateWebRequest(url);

            // insere soap envelope no web request
            InsertSoapEnvelopeIntoWebRequest(soapEnvelopeXml, webRequest);

            // inicia assincronamente para chamar o webservice
            IAsyncResult asyncResult = webRequest.BeginGetResponse(null, null);

            // Blocks the calling thread until the response arrives, so this method is synchronous
            // despite the Begin/End pair; the wait is limited by the request's own timeout.
            if (!asyncResult.AsyncWaitHandle.WaitOne(webRequest.Timeout))
            {
                webRequest.Abort();
            }

            // EndGetResponse throws WebException on a non-success HTTP status, so a SOAP fault
            // returned with a 500 surfaces as an exception, not as returned text.
            using (WebResponse webResponse = webRequest.EndGetResponse(asyncResult))
            using (StreamReader rd = new StreamReader(webResponse.GetResponseStream()))
            {
                // The whole response body is returned as raw text; parsing the SOAP reply is left
                // to the caller.
                return rd.ReadToEnd();
            }
        }
        /// <summary>
        /// Cria HTTP Web Request Content Type: text/xml; charset=utf-8 
        /// </summary>
        /// <param name="url">Endereço do WebService</param>
        /// <returns>HttpWebRequest para chamada do webservice</returns>
        private static HttpWebRequest CreateWebRequest(string url)
        {
            // The cast assumes an http or https URL; another scheme makes WebRequest.Create return
            // a different type and the cast throws.
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
            webRequest.ContentType = "text/xml;charset=\"utf-8\"";
            webRequest.Accept = "text/xml";
            webRequest.Method = "POST";
            return webRequest;
        }
        /// <summary>
        /// Cria SOAP Envelope de request a partir do xml passado para o metodo
        /// </summary>
        /// <returns>SOAP envelope request</returns>
        private static XmlDocument CreateSoapEnvelope(string soapEnvelop)
        {
            XmlDocument soapEnvelopeDocument = new XmlDocument();

            // Malformed XML throws XmlException here, before any network call is made.
            soapEnvelopeDocument.LoadXml(soapEnvelop);

            return soapEnvelopeDocument;
        }
        /// <summary>
        /// Insere soap envelope no request de chamada do webservice
        /// </summary>
        /// <param name="soapEnvelopeXml">Objeto xml para requerimento soap</param>
        /// <param name="webRequest">Web Request</param>
        private static void InsertSoapEnvelopeIntoWebRequest(XmlDocument soapEnvelopeXml,
                                                    HttpWebRequest webRequest)
        {
            using (Stream stream = webRequest.GetRequestStream())
            {
                // The request stream must be written and closed before BeginGetResponse is called,
                // which is why this runs first in CallWebService.
                soapEnvelopeXml.Save(stream);
            }
        }
    }
}
