/*
 * Sends NFS-e query operations to a SOAP 1.1 service and returns the text of the reply's outputXML
 * element. ConsultarLoteRps, ConsultarNfsePorRps and ConsultarNfsePorFaixa each pass their header
 * and data messages to Invoca. Invoca wraps them in an envelope under the namespace fixed at
 * construction, posts it with the client certificates, and reads either the result or the fault.
 * Url and any certificates must be set before a call.
 */
using System;
using System.IO;
using System.Net;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;

namespace proxy_uba_204
{
    /// <summary>
    /// Cliente do serviço SOAP NfseWS de Ubá (produção)
    /// </summary>
    public class NfseWSService
    {
        /// <summary>
        /// Used twice: as the namespace of the operation element and as the prefix of the
        /// SOAPAction header.
        /// </summary>
        private readonly string wsdlNamespace;

        public NfseWSService() : this("http://nfe.uba.mg.gov.br/webservice/nfse.wsdl")
        {
        }

        protected NfseWSService(string wsdlNamespace)
        {
            this.wsdlNamespace = wsdlNamespace;
        }

        public string Url { get; set; }

        public X509CertificateCollection ClientCertificates { get; } = new X509CertificateCollection();

        public string ConsultarLoteRps(string nfseCabecMsg, string nfseDadosMsg)
        {
            return Invoca("ConsultarLoteRps", nfseCabecMsg, nfseDadosMsg);
        }

        public string ConsultarNfsePorRps(string nfseCabecMsg, string nfseDadosMsg)
        {
            return Invoca("ConsultarNfsePorRps", nfseCabecMsg, nfseDadosMsg);
        }

        public string ConsultarNfsePorFaixa(string nfseCabecMsg, string nfseDadosMsg)
        {
            return Invoca("ConsultarNfsePorFaixa", nfseCabecMsg, nfseDadosMsg);
        }

        /// <summary>
        /// Envia a operação em SOAP 1.1 e devolve o texto de outputXML da resposta
        /// </summary>
        private string Invoca(string operacao, string nfseCabecMsg, string nfseDadosMsg)
        {
            // Escaping turns both messages into text content, so a '<' travels as '&lt;' and the
            // server must unescape it to recover the XML.
            string soap =
            "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:nfse=\"" + wsdlNamespace + "\">" +
            "<soapenv:Header/>" +
            "<soapenv:Body>" +
            "<nfse:" + operacao + ">" +
            "<nfseCabecMsg>" + SecurityElement.Escape(nfseCabecMsg) + "</nfseCabecMsg>" +
            "<nfseDadosMsg>" + SecurityElement.Escape(nfseDadosMsg) + "</nfseDadosMsg>" +
            "</nfse:" + operacao + ">" +
            "</soapenv:Body>" +
            "</soapenv:Envelope>";

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(Url);
            req.ClientCertificates.AddRange(ClientCertificates);
            req.Method = "POST";
            req.ContentType = "text/xml; charset=utf-8";
            req.Headers.Add("SOAPAction", "\"" + wsdlNamespace + "#" + operacao + "\"");

            byte[] bytes = Encoding.UTF8.GetBytes(soap);
            req.ContentLength = bytes.Length;
            using (Stream strm = req.GetRequestStream())
                strm.Write(bytes, 0, bytes.Length);

            WebResponse webResp;
            try
            {
                webResp = req.GetResponse();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                webResp = ex.Response; // SOAP Fault
            }

            XmlDocument resposta = new XmlDocument();
            // A null resolver stops the load from fetching external DTDs or entities named in the
            // reply.
            resposta.XmlResolver = null;
            using (webResp)
                resposta.Load(webResp.GetResponseStream());

            // local-name() ignores prefixes and namespaces, so the element named operacao plus
            // "Response" is found whatever namespace the server uses.
            XmlNode outputXML = resposta.SelectSingleNode("//*[local-name()='" + operacao + "Response']/*[local-name()='outputXML']");
            if (outputXML == null)
                throw new InvalidOperationException(resposta.SelectSingleNode("//*[local-name()='faultstring']")?.InnerText ?? resposta.OuterXml);
            return outputXML.InnerText;
        }
    }
}
