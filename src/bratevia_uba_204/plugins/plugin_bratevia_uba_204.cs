using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Reflection;
using nfsecomum;
using nfsetipos;
using System.Globalization;
using System.Security;
using ParamsRTC = plugin_bratevia_uba_204.ParamsRTC;

namespace plugins
{
    /// <summary>
    /// The class has no instance fields: methods read only their arguments, the constants, the
    /// assembly file and the settings file, so results depend only on those inputs and on the
    /// moment of the call (used for the cancellation DataHora).
    /// </summary>
    public class plugin_bratevia_uba_204 : IPluginSolucao
    {

        /// <summary>
        /// Version text reported by Versao, and also shown with a "v" prefix in VersaoFormatada,
        /// which every query method writes to its first log line.
        /// </summary>
        private const string VERSAONOVA = "4";
        /// <summary>
        /// Generic ABRASF namespace. In outgoing XML it is replaced by one of the two service
        /// namespaces below, and every response string this class builds declares it as its default
        /// namespace, so callers always receive the same namespace whichever service answered.
        /// </summary>
        private const string NAMESPACE = "http://www.abrasf.org.br/nfse.xsd";
        /// <summary>
        /// Fixed header document passed as the first argument of every proxy call. It states
        /// version 2.04 both in the versao attribute and in versaoDados, matching the versao
        /// written on the lot in ConverteEnviarLoteRpsEnvio and on NfseCancelamento in
        /// MontaRetCancelamento.
        /// </summary>
        private const string CABECALHO = "<cabecalho xmlns=\"http://www.abrasf.org.br/nfse.xsd\" versao=\"2.04\"><versaoDados>2.04</versaoDados></cabecalho>";
        /// <summary>
        /// Namespace written into outgoing XML when Ambiente is "P" in either case.
        /// </summary>
        private const string NAMESPACEPROD = "http://nfe.uba.mg.gov.br/webservices/2.04/nfse_v204.xsd";
        /// <summary>
        /// Namespace used for every other Ambiente value. On the production path, any xmlns that
        /// declares it is first rewritten to NAMESPACEPROD, so a payload serialized with it still
        /// reaches production with the right namespace.
        /// </summary>
        private const string NAMESPACEHOM = "http://homologacaouba.versatecnologia.com.br/webservices/2.04/nfse_v204.xsd";

        /// <summary>
        /// Reports the plugin version through the ref parameter rather than a return value; any
        /// incoming value is overwritten.
        /// </summary>
        public void Versao(ref string versao)
        {
            versao = VERSAONOVA;
        }
        
        /// <summary>
        /// Combines VERSAONOVA with the stamp read from this assembly's file, giving text shaped
        /// like "v4 dd/MM/yyyy HH:mm:ss" in local time. The file is opened again on each call, and
        /// each query method calls this once for its log header.
        /// </summary>
        public static string VersaoFormatada()
        {
            DateTime buildDate = GetBuildDate(Assembly.GetExecutingAssembly());
            return String.Format("v{0} {1}", VERSAONOVA, buildDate.ToString("dd/MM/yyyy HH:mm:ss"));
        }

        /// <summary>
        /// Reads the first 2048 bytes of the assembly file. It takes the 32-bit value at byte 60,
        /// in the platform byte order, as an offset, then reads the 32-bit value 8 bytes past that
        /// offset. It treats that value as seconds since the Unix epoch in UTC and converts the
        /// result to local time.
        /// </summary>
        private static DateTime GetBuildDate(Assembly assembly)
        {
            byte[] buffer = new byte[2048];
            using (FileStream stream = new
                                            FileStream(assembly.Location, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // A single Read is done into the 2048-byte buffer, so both values must lie in that
                // range. BitConverter.ToInt32 needs four bytes starting at offset + 8, so an
                // offset above 2036 makes it throw ArgumentException.
                stream.Read(buffer, 0, 2048);
                int i_offset = BitConverter.ToInt32(buffer, 60);
                int linkerver_loc = BitConverter.ToInt32(buffer, i_offset + 8);
                DateTime d = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                return d.AddSeconds(linkerver_loc).ToLocalTime();
            }
        }

        /// <summary>
        /// Hands both endpoint addresses back through ref parameters. The query methods send to
        /// whatever url they are given; Ambiente only picks the namespace and the proxy class, not
        /// the address.
        /// </summary>
        public void RetornaURLs(ref string producao, ref string homologacao)
        {
            producao = @"http://nfe.uba.mg.gov.br/webservices/2.04/servicos";
            homologacao = @"http://homologacaouba.versatecnologia.com.br/webservice/servicos";
        }

        /// <summary>
        /// Lot-status query: converts the envelope, serializes it, rewrites namespaces for the
        /// environment, and sends it with CABECALHO through the proxy chosen by Ambiente. It strips
        /// the empty message list from the reply and passes the rest to
        /// ConverteConsultarLoteRpsRespostaOrig, whose string ends up in resposta. Exceptions from
        /// conversion, serialization, the validating parse or the web call are not caught here and
        /// reach the caller. Reply conversion catches its own exceptions.
        /// </summary>
        public void BeltaroConsultarLoteRps(BeltaroConsultarLoteRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta)
        {
            Log.WriteLine("plugin_bratevia_uba_204 BeltaroConsultarLoteRps " + VersaoFormatada());        

            // The conversion dereferences orig.ConsultarLoteRpsEnvio.Prestador.CpfCnpj without
            // checks, so a missing nested object throws NullReferenceException before anything is
            // sent.
            nfse_bratevia_uba_204.ConsultarLoteRpsEnvio dadosEnvio = ConverteConsultarLoteRpsEnvio(envio);

            // 512000 is only the initial capacity; MemoryStream grows if the serialized request is
            // larger, and the whole content is copied into dados after rewinding.
            Stream stream = new MemoryStream(512000);

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(nfse_bratevia_uba_204.ConsultarLoteRpsEnvio));

            xmlSerializer.Serialize(stream, dadosEnvio);
            // Serialize leaves the position at the end of the written data, so without this rewind
            // Read would return no bytes and xml would be an empty string of zero characters
            // decoded from zeroed bytes.
            stream.Seek(0, SeekOrigin.Begin);

            var dados = new byte[stream.Length];
            stream.Read(dados, 0, (int)stream.Length);

            string xml = Encoding.UTF8.GetString(dados);

            // With Ambiente "P" or "p", any xmlns that declares the homologation namespace is
            // rewritten first, then every remaining occurrence of the ABRASF namespace text,
            // attribute values included. Any other value only rewrites ABRASF occurrences to the
            // homologation namespace, leaving an existing homologation declaration as it is.
            if (envio.Ambiente.ToUpper().Equals("P"))
            {
                xml = xml.Replace("xmlns=\"" + NAMESPACEHOM + "\"", "xmlns=\"" + NAMESPACEPROD + "\"").Replace(NAMESPACE, NAMESPACEPROD);
            }
            else
            {
                xml = xml.Replace(NAMESPACE, NAMESPACEHOM);
            }

            // Logged after the rewrite, so the log shows the namespace the service actually
            // receives; the XML declaration is still present at this point.
            Log.WriteLine("ENVIO convertido\r\n" + xml);

            //XML
            xml = xml.Replace("<?xml version=\"1.0\"?>", "");
            // Parsing here makes a malformed payload throw XmlException before any request goes
            // out; the string xml, not this document, is what gets sent.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xml);

            string resposta2;
            // Only the exact lowercase "h" selects the homologation proxy class. Any other value,
            // "H" included, uses the production proxy, and both branches send to the same url
            // argument.
            if (envio.Ambiente != "h")
            {
                proxy_uba_204.NfseWSService p = new proxy_uba_204.NfseWSService();
                p.Url = url;
                // The certificate is attached only when url starts with "https" (case-sensitive),
                // so an http endpoint receives no client certificate.
                if (url.StartsWith("https"))
                    p.ClientCertificates.Add(certificado);

                // This ServicePointManager setting is process-wide, so it applies to every later
                // HTTP request in the process as well. It makes the request body go out without
                // first waiting for a 100-Continue reply.
                ServicePointManager.Expect100Continue = false;

                // The header and the payload travel as two separate string arguments of the
                // operation, and the reply comes back as one string.
                resposta2 = p.ConsultarLoteRps(CABECALHO, xml);
            }
            else
            {
                proxy_uba_204_hom.NfseWSService p = new proxy_uba_204_hom.NfseWSService();
                p.Url = url;
                if (url.StartsWith("https"))
                    p.ClientCertificates.Add(certificado);

                ServicePointManager.Expect100Continue = false;

                resposta2 = p.ConsultarLoteRps(CABECALHO, xml);
            }

            // The raw reply is logged before any rewriting, so the log keeps the service's exact
            // text for comparison with the converted result below.
            Log.WriteLine("RESPOSTA\r\n" + resposta2);

            //EM NOSSA SOLUÇÃO, NÃO PODEMOS RETORNAR ESTA TAG, O SISTEMA FICA EM LOOP INFINITO
            resposta2 = resposta2.Replace("<ListaMensagemRetorno/>", "");
            // The envelope is passed along so MontaCompNfse can use the provider's CNPJ to look up
            // the note-number setting.
            resposta = ConverteConsultarLoteRpsRespostaOrig(resposta2, envio);


            Log.WriteLine("RESPOSTA convertida\r\n" + resposta);
        }

        /// <summary>
        /// Looks up one note by RPS identification. The request path matches the lot query, but the
        /// reply is rebuilt inline: a reply containing any CompNfse becomes a single CompNfse
        /// inside ConsultarNfseRpsResposta, and otherwise each MensagemRetorno is copied into a
        /// message list. Only the reply handling sits inside the try, so a failure there becomes an
        /// E99 message, while a failure before or during the web call reaches the caller.
        /// </summary>
        public void BeltaroConsultarNfseRps(BeltaroConsultarNfseRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta)
        {
            Log.WriteLine("plugin_bratevia_uba_204 BeltaroConsultarNfseRps "  + VersaoFormatada());        

            // Copies provider and RPS identification as given; the RPS number is not padded here
            // the way ConverteEnviarLoteRpsEnvio pads it when a lot is sent.
            nfse_bratevia_uba_204.ConsultarNfseRpsEnvio dadosEnvio = ConverteConsultarNfseRpsEnvio(envio);

            Stream stream = new MemoryStream(512000);

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(nfse_bratevia_uba_204.ConsultarNfseRpsEnvio));

            xmlSerializer.Serialize(stream, dadosEnvio);
            stream.Seek(0, SeekOrigin.Begin);

            var dados = new byte[stream.Length];
            stream.Read(dados, 0, (int)stream.Length);

            string xml = Encoding.UTF8.GetString(dados);

            // Same rewrite rule as the lot query: for example, "p" takes the production namespace,
            // while "h" or "T" takes the homologation one.
            if (envio.Ambiente.ToUpper().Equals("P"))
            {
                xml = xml.Replace("xmlns=\"" + NAMESPACEHOM + "\"","xmlns=\"" + NAMESPACEPROD + "\"").Replace(NAMESPACE, NAMESPACEPROD);
            }
            else{
                xml = xml.Replace(NAMESPACE, NAMESPACEHOM);
            }
            
            Log.WriteLine("ENVIO convertido\r\n" + xml);

            // Removes a declaration of exactly this form, so the payload goes out without one; a
            // declaration with an encoding attribute would not match and would stay in place.
            xml = xml.Replace("<?xml version=\"1.0\"?>", "");

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xml);

            string resposta2;
            
            // The exact lowercase "h" again chooses the homologation proxy; both proxies expose
            // the same ConsultarNfsePorRps operation, called with the header and the payload.
            if (envio.Ambiente != "h")
            {
                proxy_uba_204.NfseWSService p = new proxy_uba_204.NfseWSService();
                p.Url = url;
                if (url.StartsWith("https"))
                    p.ClientCertificates.Add(certificado);

                ServicePointManager.Expect100Continue = false;

                resposta2 = p.ConsultarNfsePorRps(CABECALHO, xml);
            }
            else
            {
                proxy_uba_204_hom.NfseWSService p = new proxy_uba_204_hom.NfseWSService();
                p.Url = url;
                if (url.StartsWith("https"))
                    p.ClientCertificates.Add(certificado);

                ServicePointManager.Expect100Continue = false;

                resposta2 = p.ConsultarNfsePorRps(CABECALHO, xml);
            }
            
            Log.WriteLine("RESPOSTA\r\n" + resposta2);

            try
            {
                XmlDocument resposta2doc = new XmlDocument();
                // With no resolver set, DTDs or external entities referenced by the reply are not
                // fetched while it is parsed.
                resposta2doc.XmlResolver = null;
                resposta2doc.LoadXml(resposta2);

                // The "*" namespace argument matches CompNfse in any namespace, prefixed or not.
                XmlNodeList listCompNfse = resposta2doc.GetElementsByTagName("CompNfse", "*");

                // The presence of CompNfse is the only success test. The whole reply, not the
                // matched element, goes to MontaCompNfse, which takes the first Numero,
                // CodigoVerificacao, IdentificacaoRps and DataEmissao in document order, so
                // exactly one CompNfse is produced even if the reply holds several.
                if (listCompNfse != null && listCompNfse.Count > 0)
                {
                    //sucesso
                    resposta = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><ConsultarNfseRpsResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" + MontaCompNfse(resposta2, envio.ConsultarNfseRpsEnvio.Prestador.CpfCnpj.Item) + "</ConsultarNfseRpsResposta>";
                }
                else
                {
                    //retorno de erro
                    XmlNodeList listMensagemRetorno = resposta2doc.GetElementsByTagName("MensagemRetorno", "*");

                    // resposta2 is reused as the accumulator for the rebuilt messages; the raw
                    // text is no longer needed once resposta2doc holds it.
                    resposta2 = "";
                    String codigo, mensagem, correcao;
                    foreach (XmlNode node in listMensagemRetorno)
                    {
                        // The children are read by position as Codigo, Mensagem and Correcao, and
                        // a missing child gives an empty string instead of an exception. If the
                        // reply puts the children in another order, or adds one in front, every
                        // field shifts.
                        codigo = node.ChildNodes.Item(0) != null ? node.ChildNodes.Item(0).InnerText : "";
                        mensagem = node.ChildNodes.Item(1) != null ? node.ChildNodes.Item(1).InnerText : "";
                        correcao = node.ChildNodes.Item(2) != null ? node.ChildNodes.Item(2).InnerText : "";

                        // Each value is escaped before being concatenated into XML text; for
                        // example, a message "a < b" becomes "a &lt; b", so the result stays
                        // well-formed.
                        resposta2 += "<MensagemRetorno><Codigo>" + SecurityElement.Escape(codigo) + "</Codigo><Mensagem>" + SecurityElement.Escape(mensagem) + "</Mensagem><Correcao>" + SecurityElement.Escape(correcao) + "</Correcao></MensagemRetorno>";
                    }
                    // This error form carries no XML declaration and no xsi/xsd declarations,
                    // unlike the success form; an empty message list still yields an empty
                    // ListaMensagemRetorno element.
                    resposta = "<ConsultarNfseRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno>" + resposta2 + "</ListaMensagemRetorno></ConsultarNfseRpsResposta>";
                }
            }
            catch (Exception ex)
            {
                Log.WriteLine("Nota com erro 2: catch: " + ex.Message);
                // Codigo is fixed at E99 on this path, and the escaped exception text goes into
                // Correcao, so the caller sees the cause without reading the log.
                resposta = "<ConsultarNfseRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno><MensagemRetorno><Codigo>E99</Codigo><Mensagem>Erro de exceção no plugin_ginfes</Mensagem><Correcao>" + SecurityElement.Escape(ex.Message) + "</Correcao></MensagemRetorno></ListaMensagemRetorno></ConsultarNfseRpsResposta>";
            }

            Log.WriteLine("RESPOSTA convertida\r\n" + resposta);
        }

        /// <summary>
        /// Queries notes by number range (Faixa) and page. It follows the same path as the other
        /// two queries, except that the XML declaration is not stripped before sending. A reply
        /// containing ListaNfse counts as success and each CompNfse inside it is rebuilt on its
        /// own; otherwise the messages are copied, and when Mensagem is blank, Codigo is filled
        /// with E99.
        /// </summary>
        public void BeltaroConsultarNfse(BeltaroConsultarNfseEnvio envio, string url, X509Certificate2 certificado, ref string resposta)
        {
            Log.WriteLine("plugin_bratevia_uba_204 BeltaroConsultarNfse " + VersaoFormatada());        

            // Provider, first and last note numbers, and page are copied unchanged into the
            // service's range request type.
            nfse_bratevia_uba_204.ConsultarNfseFaixaEnvio dadosEnvio = ConverteConsultarNfseEnvio(envio);

            Stream stream = new MemoryStream(512000);

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(nfse_bratevia_uba_204.ConsultarNfseFaixaEnvio));

            xmlSerializer.Serialize(stream, dadosEnvio);
            stream.Seek(0, SeekOrigin.Begin);

            var dados = new byte[stream.Length];
            stream.Read(dados, 0, (int)stream.Length);

            string xml = Encoding.UTF8.GetString(dados);

            if (envio.Ambiente.ToUpper().Equals("P"))
            {
                xml = xml.Replace("xmlns=\"" + NAMESPACEHOM + "\"", "xmlns=\"" + NAMESPACEPROD + "\"").Replace(NAMESPACE, NAMESPACEPROD);
            }
            else
            {
                xml = xml.Replace(NAMESPACE, NAMESPACEHOM);
            }

            Log.WriteLine("ENVIO convertido\r\n" + xml);

            // xml still carries the serializer's declaration at this point, because this method
            // has no Replace step like the other two queries.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xml);

            string resposta2; 
            // The exact lowercase "h" selects the homologation proxy; the operation here is
            // ConsultarNfsePorFaixa.
            if (envio.Ambiente != "h")
            {
                proxy_uba_204.NfseWSService p = new proxy_uba_204.NfseWSService();
                p.Url = url;
                if (url.StartsWith("https"))
                    p.ClientCertificates.Add(certificado);

                ServicePointManager.Expect100Continue = false;

                resposta2 = p.ConsultarNfsePorFaixa(CABECALHO, xml);
            }
            else
            {
                proxy_uba_204_hom.NfseWSService p = new proxy_uba_204_hom.NfseWSService();
                p.Url = url;
                if (url.StartsWith("https"))
                    p.ClientCertificates.Add(certificado);

                ServicePointManager.Expect100Continue = false;

                resposta2 = p.ConsultarNfsePorFaixa(CABECALHO, xml);
            }

            Log.WriteLine("RESPOSTA\r\n" + resposta2);

            try
            {
                XmlDocument resposta2doc = new XmlDocument();
                resposta2doc.XmlResolver = null;
                resposta2doc.LoadXml(resposta2);

                // Success here depends on ListaNfse, not on CompNfse. A ListaNfse with no CompNfse
                // inside yields an empty ListaNfse in the result rather than a message list.
                XmlNodeList listCompNfse = resposta2doc.GetElementsByTagName("ListaNfse", "*");

                if (listCompNfse != null && listCompNfse.Count > 0)
                {
                    //sucesso
                    String CompNfse = "";
                    // Each CompNfse's OuterXml is parsed separately by MontaCompNfse, so its
                    // first-match lookups for Numero, CodigoVerificacao and the rest stay within
                    // that one note. The notes are concatenated in document order.
                    foreach (XmlNode nodeCompNfse in resposta2doc.GetElementsByTagName("CompNfse", "*"))
                        CompNfse += MontaCompNfse(nodeCompNfse.OuterXml, envio.ConsultarNfseFaixaEnvio.Prestador.CpfCnpj.Item);
                    resposta = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><ConsultarNfseFaixaResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaNfse>" + CompNfse + "</ListaNfse></ConsultarNfseFaixaResposta>";
                }
                else
                {
                    //retorno de erro
                    XmlNodeList listMensagemRetorno = resposta2doc.GetElementsByTagName("MensagemRetorno", "*");

                    resposta2 = "";
                    String codigo, mensagem, correcao;
                    foreach (XmlNode node in listMensagemRetorno)
                    {
                        codigo = node.ChildNodes.Item(0) != null ? node.ChildNodes.Item(0).InnerText : "";
                        mensagem = node.ChildNodes.Item(1) != null ? node.ChildNodes.Item(1).InnerText : "";
                        correcao = node.ChildNodes.Item(2) != null ? node.ChildNodes.Item(2).InnerText : "";

                        // When Mensagem is blank, the Codigo text moves into Mensagem and Codigo
                        // becomes E99; Correcao is written only when it is non-blank. For example,
                        // children ("X1", "", "") give Codigo E99, Mensagem X1 and no Correcao,
                        // while ("X1", "text", "fix") pass through unchanged, escaped.
                        resposta2 += "<MensagemRetorno><Codigo>" + SecurityElement.Escape(mensagem.Trim() != "" ? codigo : "E99") + "</Codigo><Mensagem>" + SecurityElement.Escape(mensagem.Trim() != "" ? mensagem : codigo) + "</Mensagem>" + (correcao.Trim() != "" ? "<Correcao>" + SecurityElement.Escape(correcao) + "</Correcao>" : "") + "</MensagemRetorno>";
                    }

                    resposta = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><ConsultarNfseFaixaResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno>" + resposta2 + "</ListaMensagemRetorno></ConsultarNfseFaixaResposta>";
                }
            }
            catch (Exception ex)
            {
                Log.WriteLine("Nota com erro 2: catch: " + ex.Message);
                // This fallback keeps the declaration and the xsi/xsd namespaces of the success
                // form, unlike the RPS query's fallback, and puts the escaped exception text in
                // Correcao.
                resposta = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><ConsultarNfseFaixaResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno><MensagemRetorno><Codigo>E99</Codigo><Mensagem>Erro de exceção no plugin_ginfes</Mensagem><Correcao>" + SecurityElement.Escape(ex.Message) + "</Correcao></MensagemRetorno></ListaMensagemRetorno></ConsultarNfseFaixaResposta>";
            }

            Log.WriteLine("RESPOSTA convertida\r\n" + resposta);
        }
        
        #region CONVERTE NOTA

        /// <summary>
        /// Maps a send-lot envelope to the service's lot type. The lot header is copied, then each
        /// RPS is rebuilt field by field: the RPS number is normalized to digits, money values are
        /// rounded to two decimals, and PIS/COFINS/CSLL are kept or zeroed according to the buyer's
        /// document length and the retention code. The CST is set only when PIS or COFINS remain.
        /// Aliquotas, the CST code and the incidence municipality come from
        /// orig.ComplementoServicos[0] for every RPS of the lot.
        /// </summary>
        public nfse_bratevia_uba_204.EnviarLoteRpsEnvio ConverteEnviarLoteRpsEnvio(BeltaroEnviarLoteRpsEnvio orig)
        {
            nfse_bratevia_uba_204.EnviarLoteRpsEnvio dest = new nfse_bratevia_uba_204.EnviarLoteRpsEnvio();
            dest.LoteRps = new nfse_bratevia_uba_204.tcLoteRps();
            dest.LoteRps.Id = orig.EnviarLoteRpsEnvio.LoteRps.Id;
            // Fixed schema version, matching the 2.04 declared in CABECALHO.
            dest.LoteRps.versao = "2.04";
            dest.LoteRps.NumeroLote = orig.EnviarLoteRpsEnvio.LoteRps.NumeroLote;
            dest.LoteRps.Prestador = new nfse_bratevia_uba_204.tcIdentificacaoPessoaEmpresa();
            dest.LoteRps.Prestador.CpfCnpj = new nfse_bratevia_uba_204.tcCpfCnpj();
            // Only a source Cpf choice stays Cpf; every other source choice becomes Cnpj.
            dest.LoteRps.Prestador.CpfCnpj.ItemElementName = (orig.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.Cpf) ? nfse_bratevia_uba_204.ItemChoiceType.Cpf : nfse_bratevia_uba_204.ItemChoiceType.Cnpj;
            dest.LoteRps.Prestador.CpfCnpj.Item = orig.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item;
            dest.LoteRps.Prestador.InscricaoMunicipal = orig.EnviarLoteRpsEnvio.LoteRps.InscricaoMunicipal;
            dest.LoteRps.QuantidadeRps = orig.EnviarLoteRpsEnvio.LoteRps.QuantidadeRps;
            // QuantidadeRps sizes the array and bounds the loop, so it must not exceed the source
            // ListaRps length, or IndexOutOfRangeException is thrown; source RPS beyond that count
            // are not converted.
            dest.LoteRps.ListaRps = new nfse_bratevia_uba_204.tcDeclaracaoPrestacaoServico[dest.LoteRps.QuantidadeRps];

            for (int i = 0; i < dest.LoteRps.QuantidadeRps; i++)
            {
                dest.LoteRps.ListaRps[i] = new nfse_bratevia_uba_204.tcDeclaracaoPrestacaoServico();
                dest.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico = new nfse_bratevia_uba_204.tcInfDeclaracaoPrestacaoServico();

                var destINfDeclaracaoPrestacaoServico = dest.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico;
                var origInfDeclaracaoPrestacaoServico = orig.EnviarLoteRpsEnvio.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico;

                destINfDeclaracaoPrestacaoServico.Rps = new nfse_bratevia_uba_204.tcInfRps();
                var destRps = destINfDeclaracaoPrestacaoServico.Rps;
                var origRps = origInfDeclaracaoPrestacaoServico.Rps;

                destINfDeclaracaoPrestacaoServico.Competencia = origInfDeclaracaoPrestacaoServico.Competencia;


                destINfDeclaracaoPrestacaoServico.Servico = new nfse_bratevia_uba_204.tcDadosServico();
                var destServico = destINfDeclaracaoPrestacaoServico.Servico;
                var origServico = origInfDeclaracaoPrestacaoServico.Servico;

                //Empezo Rps

                destRps.Id = origRps.Id;
                destRps.IdentificacaoRps = new nfse_bratevia_uba_204.tcIdentificacaoRps();

                //no caso desta prefeitura, a numura não pode conter letras, Numero de 15 tamanho colocado na tag de esquema
                var Numero = int.Parse(origRps.IdentificacaoRps.Numero);
                // int.Parse throws FormatException on letters or punctuation and OverflowException
                // above 2147483647. The round trip drops leading zeros, and the loop below pads on
                // the left to at least five digits. For example, "12" gives "00012", "0000123"
                // gives "00123", and "123456" stays "123456".
                destRps.IdentificacaoRps.Numero = Numero.ToString();
                while (destRps.IdentificacaoRps.Numero.Length < 5)
                {
                    destRps.IdentificacaoRps.Numero = "0" + destRps.IdentificacaoRps.Numero;
                }

                // Serie, Tipo, DataEmissao and Status pass through as given.
                destRps.IdentificacaoRps.Serie = origRps.IdentificacaoRps.Serie;

                destRps.IdentificacaoRps.Tipo = origRps.IdentificacaoRps.Tipo;

                destRps.DataEmissao = origRps.DataEmissao;

                destRps.Status = origRps.Status;

                // The replaced RPS is copied verbatim, without the integer parse and padding
                // applied to the current RPS number. A null RpsSubstituido leaves the element out.
                if (origRps.RpsSubstituido != null)
                {
                    destRps.RpsSubstituido = new nfse_bratevia_uba_204.tcIdentificacaoRps();
                    destRps.RpsSubstituido.Numero = origRps.RpsSubstituido.Numero;
                    destRps.RpsSubstituido.Serie = origRps.RpsSubstituido.Serie;
                    destRps.RpsSubstituido.Tipo = origRps.RpsSubstituido.Tipo;
                }
                else
                    destRps.RpsSubstituido = null;

                //FINAL Rps

                destINfDeclaracaoPrestacaoServico.RegimeEspecialTributacaoSpecified = origInfDeclaracaoPrestacaoServico.RegimeEspecialTributacaoSpecified;
                // RegimeEspecialTributacao is copied together with its Specified flag, so the
                // serializer writes it only when the source marked it as set.
                destINfDeclaracaoPrestacaoServico.RegimeEspecialTributacao = origInfDeclaracaoPrestacaoServico.RegimeEspecialTributacao;
                destINfDeclaracaoPrestacaoServico.OptanteSimplesNacional = origInfDeclaracaoPrestacaoServico.OptanteSimplesNacional;

                // OptanteSimplesNacional and IncentivoFiscal pass through unchanged.
                destINfDeclaracaoPrestacaoServico.IncentivoFiscal = origInfDeclaracaoPrestacaoServico.IncentivoFiscal;


                //INICIO DE SERVICO TAG
                destServico.Valores = new nfse_bratevia_uba_204.tcValoresDeclaracaoServico();
                var destValor = destServico.Valores;
                var origValor = origServico.Valores;
                // origValores always comes from the first complement entry, whatever i is; it
                // supplies the PIS and COFINS aliquotas and the CST code used below.
                var origValores = orig.ComplementoServicos[0].Servico.Valores;
                //valores
                destValor.ValorServicos = decimal.Parse(origValor.ValorServicos.ToString("N2", new CultureInfo("pt-BR")), new CultureInfo("pt-BR"));
                destValor.ValorDeducoes = decimal.Parse(origValor.ValorDeducoes.ToString("N2", new CultureInfo("pt-BR")), new CultureInfo("pt-BR"));
                // The Specified flag decides whether the serializer writes ValorDeducoes at all;
                // the rounded value is set either way.
                destValor.ValorDeducoesSpecified = origValor.ValorDeducoesSpecified;

                // Local copies that the rules below may zero; the values on origValor stay as they
                // were and are read again when the kept values are written.
                decimal origValorPis = origValor.ValorPis;
                decimal origValorCofins = origValor.ValorCofins;
                decimal origValorCsll = origValor.ValorCsll;
                //PIS
                bool modalidadePis = false;
                //COFINS
                bool modalidadeCofins = false;
                //CSLL
                bool modalidadeCsll = false;


                // Company versus person is decided by length alone. A document longer than 11
                // characters, such as a 14-digit CNPJ, counts as a company; 11 or fewer counts as
                // a person, and a missing Tomador, identification or document also counts as a
                // person. A CPF written with punctuation is 14 characters long and therefore takes
                // the company path.
                tcDadosTomador dadosTomador = origInfDeclaracaoPrestacaoServico.Tomador;
                //VERIFICA SE O CLIENTE É PESSOA FISICA(CPF) OU JURIDICA(CNPJ)
                //REGRA PARA SEPARAR RETENÇÕES APENAS PARA PESSOAS JURIDICAS(EMPRESAS/CNPJ)
                if (dadosTomador != null && dadosTomador.IdentificacaoTomador != null && dadosTomador.IdentificacaoTomador.CpfCnpj != null && dadosTomador.IdentificacaoTomador.CpfCnpj.Item != null && dadosTomador.IdentificacaoTomador.CpfCnpj.Item.Length > 11)
                {
                    #region REGRAS PIS X COFINS X CSLL POR EMPRESA
                    Log.WriteLine("Tomador é Pessoa Jurídica!!!");
                    // The retention code is read from the lot RPS directly.
                    // ConverteTSTipoRetPISCofins throws InvalidOperationException when it is empty
                    // or not a defined member, which aborts the conversion of the whole lot.
                    String origTpRetPisCofins = orig.EnviarLoteRpsEnvio.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico.Servico.tpRetPisCofins;
                    // Each case sets which of the three taxes are kept; a member not listed in the
                    // switch leaves all three false, the same as the not-retained cases.
                    switch (ConverteTSTipoRetPISCofins(origTpRetPisCofins))
                    {
                        case ParamsRTC.TSTipoRetPISCofins.NaoRetidos:
                        case ParamsRTC.TSTipoRetPISCofins.PisCofinsNaoRetido:
                            break;
                        case ParamsRTC.TSTipoRetPISCofins.PisCofinsRetido:
                        case ParamsRTC.TSTipoRetPISCofins.PisCofinsCsllRetidos:
                            //NÃO EXISTE OPÇÃO APENAS PARA PIS OU APENAS PARA COFINS 
                            //OU SEJA SE TIVER O ATRIBUTO Retido vai marcar os dois PIS e COFINS
                            modalidadePis = true;
                            modalidadeCofins = true;
                            modalidadeCsll = true;
                            break;
                        case ParamsRTC.TSTipoRetPISCofins.PisCofinsRetidosCsllNaoRetido:
                            modalidadePis = true;
                            modalidadeCofins = true;
                            break;
                        case ParamsRTC.TSTipoRetPISCofins.PisRetidoCofinsCsllNaoRetido:
                            modalidadePis = true;
                            break;
                        case ParamsRTC.TSTipoRetPISCofins.CofinsRetidoPisCsllNaoRetido:
                            modalidadeCofins = true;
                            break;
                        case ParamsRTC.TSTipoRetPISCofins.PisNaoRetidoCofinsCsllRetidos:
                            modalidadeCofins = true;
                            modalidadeCsll = true;
                            break;
                        case ParamsRTC.TSTipoRetPISCofins.PisCofinsNaoRetidosCsllRetido:
                            modalidadeCsll = true;
                            break;
                        case ParamsRTC.TSTipoRetPISCofins.CofinsNaoRetidoPisCsllRetidos:
                            modalidadePis = true;
                            modalidadeCsll = true;
                            break;
                    }

                    // Taxes not flagged are zeroed here, so the blocks below skip them even when
                    // the source carried a value.
                    if (!modalidadePis)
                        origValorPis = 0.00m;
                    if (!modalidadeCofins)
                        origValorCofins = 0.00m;
                    if (!modalidadeCsll)
                        origValorCsll = 0.00m;
                    #endregion
                }
                else //PESSOA FISICA/CPF
                {
                    #region REGRAS PIS X COFINS X CSLL PESSOA FISICA
                    Log.WriteLine("Tomador é Pessoa Física!!!");
                    // For a person all three taxes are zeroed and the flags stay false, so no PIS,
                    // COFINS or CSLL value or aliquota is written for this RPS.
                    origValorPis = 0.00m;
                    origValorCofins = 0.00m;
                    origValorCsll = 0.00m;
                    #endregion
                }

                //CONTINUAÇÃO DE REGRAS DO PIS
                if (modalidadePis && origValorPis > 0)
                {
                    // Both the flag and a positive local value are required. When the block is
                    // skipped, ValorPis stays 0 and its Specified flag stays false, so the element
                    // is left out. The value copied is the source value, rounded the same way as
                    // the others.
                    destValor.ValorPis = decimal.Parse(origValor.ValorPis.ToString("N2", new CultureInfo("pt-BR")), new CultureInfo("pt-BR"));
                    destValor.ValorPisSpecified = origValor.ValorPisSpecified;
                    // The aliquota and its Specified flag come from the first complement entry,
                    // not from this RPS's values.
                    destValor.pAliqPis = origValores.AliquotaPis;
                    destValor.pAliqPisSpecified = origValores.AliquotaPisSpecified;
                }
                //CONTINUAÇÃO DE REGRAS DO COFINS
                if (modalidadeCofins && origValorCofins > 0)
                {
                    // Same rule for COFINS as for PIS: a flagged, positive value is rounded and
                    // copied, and its aliquota comes from the first complement entry.
                    destValor.ValorCofins = decimal.Parse(origValor.ValorCofins.ToString("N2", new CultureInfo("pt-BR")), new CultureInfo("pt-BR"));
                    destValor.ValorCofinsSpecified = origValor.ValorCofinsSpecified;
                    destValor.pAliqCofins = origValores.AliquotaCofins;
                    destValor.pAliqCofinsSpecified = origValores.AliquotaCofinsSpecified;
                }
                //CONTINUAÇÃO DE REGRAS DO CSLL
                if (modalidadeCsll && origValorCsll > 0)
                {
                    // CSLL gets only its value and Specified flag; no aliquota is set for it.
                    destValor.ValorCsll = decimal.Parse(origValor.ValorCsll.ToString("N2", new CultureInfo("pt-BR")), new CultureInfo("pt-BR"));
                    destValor.ValorCsllSpecified = origValor.ValorCsllSpecified;
                }

                //FIM REGRAS PIS X COFINS X CSLL
                destValor.vBCPisCofins = origValor.ValorServicos;
                destValor.vBCPisCofinsSpecified = true;

                // INSS, IR, other retentions, ISS and both discounts are rounded the same way and
                // carry their source Specified flags; the ISS aliquota is copied without rounding.
                destValor.ValorInss = decimal.Parse(origValor.ValorInss.ToString("N2", new CultureInfo("pt-BR")), new CultureInfo("pt-BR"));
                destValor.ValorInssSpecified = origValor.ValorInssSpecified;

                destValor.ValorIr = decimal.Parse(origValor.ValorIr.ToString("N2", new CultureInfo("pt-BR")), new CultureInfo("pt-BR"));
                destValor.ValorIrSpecified = origValor.ValorIrSpecified;

                destValor.OutrasRetencoes = decimal.Parse(origValor.OutrasRetencoes.ToString("N2", new CultureInfo("pt-BR")), new CultureInfo("pt-BR"));
                destValor.OutrasRetencoesSpecified = origValor.OutrasRetencoesSpecified;

                destValor.ValorIss = decimal.Parse(origValor.ValorIss.ToString("N2", new CultureInfo("pt-BR")), new CultureInfo("pt-BR"));
                destValor.ValorIssSpecified = origValor.ValorIssSpecified;

                destValor.Aliquota = origValor.Aliquota;
                destValor.AliquotaSpecified = origValor.AliquotaSpecified;

                destValor.DescontoIncondicionado = decimal.Parse(origValor.DescontoIncondicionado.ToString("N2", new CultureInfo("pt-BR")), new CultureInfo("pt-BR"));
                destValor.DescontoIncondicionadoSpecified = origValor.DescontoIncondicionadoSpecified;
                destValor.DescontoCondicionado = decimal.Parse(origValor.DescontoCondicionado.ToString("N2", new CultureInfo("pt-BR")), new CultureInfo("pt-BR"));
                destValor.DescontoCondicionadoSpecified = origValor.DescontoCondicionadoSpecified;

                // sbyte.Parse accepts only numeric text from -128 to 127. For a company buyer, the
                // same string has already passed the enum check, so it has to be numeric to get
                // through both.
                if (!string.IsNullOrWhiteSpace(origServico.tpRetPisCofins))
                {
                    destValor.tpRetPisCofins = sbyte.Parse(origServico.tpRetPisCofins);
                    destValor.tpRetPisCofinsSpecified = true;
                }

                // The CST is written only when PIS or COFINS survived the rules above; the test is
                // made on the destination values after rounding.
                if (destValor.ValorPis > 0 || destValor.ValorCofins > 0)
                {
                    // The code must match exactly: codes outside "00" to "09", such as "49", and
                    // "1" without its leading zero all fall back to Item01.
                    switch (orig.ComplementoServicos[0].Servico.Valores.CSTPisCofins)
                    {
                        case "00": destValor.Cst = nfse_bratevia_uba_204.tsCst.Item00; break;
                        case "01": destValor.Cst = nfse_bratevia_uba_204.tsCst.Item01; break;
                        case "02": destValor.Cst = nfse_bratevia_uba_204.tsCst.Item02; break;
                        case "03": destValor.Cst = nfse_bratevia_uba_204.tsCst.Item03; break;
                        case "04": destValor.Cst = nfse_bratevia_uba_204.tsCst.Item04; break;
                        case "05": destValor.Cst = nfse_bratevia_uba_204.tsCst.Item05; break;
                        case "06": destValor.Cst = nfse_bratevia_uba_204.tsCst.Item06; break;
                        case "07": destValor.Cst = nfse_bratevia_uba_204.tsCst.Item07; break;
                        case "08": destValor.Cst = nfse_bratevia_uba_204.tsCst.Item08; break;
                        case "09": destValor.Cst = nfse_bratevia_uba_204.tsCst.Item09; break;
                        default: destValor.Cst = nfse_bratevia_uba_204.tsCst.Item01; break;
                    }
                    destValor.CstSpecified = true;
                }

                destServico.IssRetido = origServico.IssRetido;

                destServico.ResponsavelRetencao = origServico.ResponsavelRetencao;

                // An unknown or differently formatted item falls back to Item0101 inside
                // RetornItemLista.
                destServico.ItemListaServico = RetornItemLista(origServico.ItemListaServico);

                // Dots are removed, so "1.2345.67.89" becomes "123456789".
                destServico.CodigoNbs = origServico.CodigoNbs.Replace(".", "");

                // CNAE keeps its Specified flag; the municipal code, description, municipality,
                // country and ISS exigibility pass through unchanged.
                destServico.CodigoCnaeSpecified = origServico.CodigoCnaeSpecified;

                destServico.CodigoCnae = origServico.CodigoCnae;

                destServico.CodigoTributacaoMunicipio = origServico.CodigoTributacaoMunicipio;

                destServico.Discriminacao = origServico.Discriminacao;

                destServico.CodigoMunicipio = origServico.CodigoMunicipio;

                destServico.CodigoPais = origServico.CodigoPais;

                destServico.ExigibilidadeISS = origServico.ExigibilidadeISS;

                // The incidence municipality comes from the first complement entry rather than
                // from this RPS's service.
                destServico.MunicipioIncidencia = orig.ComplementoServicos[0].Servico.MunicipioIncidencia;
                destServico.MunicipioIncidenciaSpecified = orig.ComplementoServicos[0].Servico.MunicipioIncidenciaSpecified;

                destServico.NumeroProcesso = origServico.NumeroProcesso;
                //FINAL DE SERVICO TAG 

                //INICIO DE PRESTADOR TAG
                destINfDeclaracaoPrestacaoServico.Prestador = new nfse_bratevia_uba_204.tcIdentificacaoPessoaEmpresa();
                // The provider is rebuilt per RPS from that RPS's own Prestador, separately from
                // the lot-level provider set above.
                destINfDeclaracaoPrestacaoServico.Prestador.CpfCnpj = new nfse_bratevia_uba_204.tcCpfCnpj();
                destINfDeclaracaoPrestacaoServico.Prestador.CpfCnpj.ItemElementName = (origInfDeclaracaoPrestacaoServico.Prestador.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.Cpf) ? nfse_bratevia_uba_204.ItemChoiceType.Cpf : nfse_bratevia_uba_204.ItemChoiceType.Cnpj;
                destINfDeclaracaoPrestacaoServico.Prestador.CpfCnpj.Item = origInfDeclaracaoPrestacaoServico.Prestador.CpfCnpj.Item;
                destINfDeclaracaoPrestacaoServico.Prestador.InscricaoMunicipal = origInfDeclaracaoPrestacaoServico.Prestador.InscricaoMunicipal;
                //FINAL DE PRESTADOR TAG

                //INICIO DE TOMADOR TAG
                destINfDeclaracaoPrestacaoServico.TomadorServico = new nfse_bratevia_uba_204.tcDadosTomador();
                if (origInfDeclaracaoPrestacaoServico.Tomador != null)
                {
                    destINfDeclaracaoPrestacaoServico.TomadorServico = new nfse_bratevia_uba_204.tcDadosTomador();

                    var destTomadorServico = destINfDeclaracaoPrestacaoServico.TomadorServico;
                    var origTomadorServico = origInfDeclaracaoPrestacaoServico.Tomador;
                    var origIdentificacaoTomador = origInfDeclaracaoPrestacaoServico.Tomador.IdentificacaoTomador;
                    // Identification fields are copied only when present; the Cpf/Cnpj choice maps
                    // as it does for the provider.
                    if (origIdentificacaoTomador != null)
                    {
                        destTomadorServico.IdentificacaoTomador = new nfse_bratevia_uba_204.tcIdentificacaoPessoaEmpresa();
                        if (origIdentificacaoTomador.CpfCnpj != null)
                        {
                            destTomadorServico.IdentificacaoTomador.CpfCnpj = new nfse_bratevia_uba_204.tcCpfCnpj();
                            destTomadorServico.IdentificacaoTomador.CpfCnpj.ItemElementName = (origTomadorServico.IdentificacaoTomador.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.Cpf) ? nfse_bratevia_uba_204.ItemChoiceType.Cpf : nfse_bratevia_uba_204.ItemChoiceType.Cnpj;
                            destTomadorServico.IdentificacaoTomador.CpfCnpj.Item = origIdentificacaoTomador.CpfCnpj.Item;
                        }
                        if (origIdentificacaoTomador.InscricaoMunicipal != null)
                            destTomadorServico.IdentificacaoTomador.InscricaoMunicipal = origIdentificacaoTomador.InscricaoMunicipal;
                    }

                    // RazaoSocial is copied only when the source has one, so a null leaves the
                    // element out.
                    if (origTomadorServico.RazaoSocial != null)
                        destTomadorServico.RazaoSocial = origTomadorServico.RazaoSocial;

                    if (origTomadorServico.Endereco != null)
                    {
                        // The address goes into the choice member Item as a tcEndereco. Uf passes
                        // through SelecionaUF, so an unknown or padded state code becomes DF.
                        destTomadorServico.Item = new nfse_bratevia_uba_204.tcEndereco();
                        var destEndereco = (nfse_bratevia_uba_204.tcEndereco)destTomadorServico.Item;

                        destEndereco.Endereco = origTomadorServico.Endereco.Endereco;
                        destEndereco.Numero = origTomadorServico.Endereco.Numero;
                        destEndereco.Complemento = origTomadorServico.Endereco.Complemento;
                        destEndereco.Bairro = origTomadorServico.Endereco.Bairro;
                        destEndereco.CodigoMunicipio = origTomadorServico.Endereco.CodigoMunicipio;
                        destEndereco.Uf = SelecionaUF(origTomadorServico.Endereco.Uf);
                        destEndereco.Cep = origTomadorServico.Endereco.Cep;
                    }

                    if (origTomadorServico.Contato != null)
                    {
                        destTomadorServico.Contato = new nfse_bratevia_uba_204.tcContato();

                        // ItemsElementName and Items are parallel arrays for the serializer's
                        // choice element: entry k of one names the element for entry k of the
                        // other, so the two lists are always added to together. Telephone comes
                        // before Email; with neither present, both arrays are empty.
                        List<nfse_bratevia_uba_204.ItemsChoiceType> lItemsElementName = new List<nfse_bratevia_uba_204.ItemsChoiceType>();
                        List<string> lItems = new List<string>();
                        if (origTomadorServico.Contato.Telefone != null)
                        {
                            lItemsElementName.Add(nfse_bratevia_uba_204.ItemsChoiceType.Telefone);
                            lItems.Add(origTomadorServico.Contato.Telefone);
                        }
                        if (origTomadorServico.Contato.Email != null)
                        {
                            lItemsElementName.Add(nfse_bratevia_uba_204.ItemsChoiceType.Email);
                            lItems.Add(origTomadorServico.Contato.Email);
                        }
                        destTomadorServico.Contato.ItemsElementName = lItemsElementName.ToArray();
                        destTomadorServico.Contato.Items = lItems.ToArray();
                    }
                }
                //FINAL DE TOMADOR TAG

                destINfDeclaracaoPrestacaoServico.Intermediario = null;


            }

            return dest;
        }

        private nfsetipos.EnviarLoteRpsResposta ConverteEnviarLoteRpsResposta(nfse_bratevia_uba_204.EnviarLoteRpsResposta orig)
        {
            nfsetipos.EnviarLoteRpsResposta dest = new nfsetipos.EnviarLoteRpsResposta();
            
            return dest;
        }

        private nfsetipos.ConsultarLoteRpsResposta ConverteEnviarLoteRpsSincronoResposta(nfse_bratevia_uba_204.EnviarLoteRpsSincronoResposta orig)
        {
            nfsetipos.ConsultarLoteRpsResposta dest = new nfsetipos.ConsultarLoteRpsResposta();
            if (orig.Item.GetType() == typeof(nfse_bratevia_uba_204.ListaMensagemRetorno))
            {          
                dest.Situacao = 3;
                dest.Item = new nfsetipos.ListaMensagemRetorno();
                ConverteListaMensagemRetorno((nfse_bratevia_uba_204.ListaMensagemRetorno)orig.Item, (nfsetipos.ListaMensagemRetorno)dest.Item);
            }
            else if (orig.Item.GetType() == typeof(nfse_bratevia_uba_204.ListaMensagemRetornoLote))
            {
                dest.Situacao = 3;
                dest.Item = new nfsetipos.ListaMensagemRetorno();
                ConverteListaMensagemRetornoLote((nfse_bratevia_uba_204.ListaMensagemRetornoLote)orig.Item, (nfsetipos.ListaMensagemRetorno)dest.Item);
            }
            else if (orig.Item.GetType() == typeof(nfse_bratevia_uba_204.EnviarLoteRpsSincronoRespostaListaNfse))
            {
                dest.Situacao = 4;
                dest.Item = new nfsetipos.ConsultarLoteRpsRespostaListaNfse();
                tcCompNfse[] CompNfse = new tcCompNfse[1];
                CompNfse[0] = new tcCompNfse();

                var origCompNfse = (nfse_bratevia_uba_204.EnviarLoteRpsSincronoRespostaListaNfse)orig.Item;
                CompNfse[0].Nfse = new tcNfse();
                CompNfse[0].Nfse.versao = "2.00";
                CompNfse[0].Nfse.InfNfse = new tcInfNfse();

                var destInf = CompNfse[0].Nfse.InfNfse;

                ((nfsetipos.ConsultarLoteRpsRespostaListaNfse)dest.Item).CompNfse = CompNfse;
            }
            return dest;
        }

        /// <summary>
        /// Copies the provider identification and the protocol. Only a source Cpf choice stays Cpf;
        /// every other choice becomes Cnpj.
        /// </summary>
        public nfse_bratevia_uba_204.ConsultarLoteRpsEnvio ConverteConsultarLoteRpsEnvio(BeltaroConsultarLoteRpsEnvio orig)
        {
            nfse_bratevia_uba_204.ConsultarLoteRpsEnvio dest = new nfse_bratevia_uba_204.ConsultarLoteRpsEnvio();

            dest.Prestador = new nfse_bratevia_uba_204.tcIdentificacaoPessoaEmpresa();
            dest.Prestador.CpfCnpj = new nfse_bratevia_uba_204.tcCpfCnpj();
            dest.Prestador.CpfCnpj.ItemElementName = (orig.ConsultarLoteRpsEnvio.Prestador.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.Cpf) ? nfse_bratevia_uba_204.ItemChoiceType.Cpf : nfse_bratevia_uba_204.ItemChoiceType.Cnpj;
            dest.Prestador.CpfCnpj.Item = orig.ConsultarLoteRpsEnvio.Prestador.CpfCnpj.Item;
            dest.Prestador.InscricaoMunicipal = orig.ConsultarLoteRpsEnvio.Prestador.InscricaoMunicipal;
            dest.Protocolo = orig.ConsultarLoteRpsEnvio.Protocolo;
            return dest;
        }

        /// <summary>
        /// Maps a deserialized lot reply by the runtime type of orig.Item, copying Situacao first;
        /// orig.Item must not be null, because GetType is called on it.
        /// </summary>
        public nfsetipos.ConsultarLoteRpsResposta ConverteConsultarLoteRpsResposta(nfse_bratevia_uba_204.ConsultarLoteRpsResposta orig)
        {
            nfsetipos.ConsultarLoteRpsResposta dest = new nfsetipos.ConsultarLoteRpsResposta();

            dest.Situacao = orig.Situacao;

            Log.WriteLine(orig.Item.GetType().Name);

            // A message list is converted through ConverteListaMensagemRetorno into a fresh
            // nfsetipos list.
            if (orig.Item.GetType() == typeof(nfse_bratevia_uba_204.ListaMensagemRetorno))
            {
                dest.Item = new nfsetipos.ListaMensagemRetorno();
                ConverteListaMensagemRetorno((nfse_bratevia_uba_204.ListaMensagemRetorno)orig.Item, (nfsetipos.ListaMensagemRetorno)dest.Item);
            }
            if (orig.Item.GetType() == typeof(nfse_bratevia_uba_204.ListaMensagemRetornoLote))
            {
                dest.Item = new nfsetipos.ListaMensagemRetorno();
                ConverteListaMensagemRetornoLote((nfse_bratevia_uba_204.ListaMensagemRetornoLote)orig.Item, (nfsetipos.ListaMensagemRetorno)dest.Item);
            }
            else if (orig.Item.GetType() == typeof(nfse_bratevia_uba_204.ConsultarLoteRpsRespostaListaNfse))
            {                
                dest.Item = new nfsetipos.ConsultarLoteRpsRespostaListaNfse();
                tcCompNfse[] CompNfse = new tcCompNfse[1];
                CompNfse[0] = new tcCompNfse();

                var origCompNfse = (nfse_bratevia_uba_204.ConsultarLoteRpsRespostaListaNfse)orig.Item;
                CompNfse[0].Nfse = new tcNfse();
                CompNfse[0].Nfse.versao = "2.00";
                CompNfse[0].Nfse.InfNfse = new tcInfNfse();

                var Nfse = origCompNfse.CompNfse[0].Nfse.InfNfse;
                var destNfse = CompNfse[0].Nfse.InfNfse;

                ((nfsetipos.ConsultarLoteRpsRespostaListaNfse)dest.Item).CompNfse = CompNfse;
            }
            return dest;
        }

        /// <summary>
        /// Copies the provider and RPS identification; the RPS number goes out exactly as given.
        /// </summary>
        public nfse_bratevia_uba_204.ConsultarNfseRpsEnvio ConverteConsultarNfseRpsEnvio(BeltaroConsultarNfseRpsEnvio orig)
        {
            nfse_bratevia_uba_204.ConsultarNfseRpsEnvio dest = new nfse_bratevia_uba_204.ConsultarNfseRpsEnvio();

            dest.Prestador = new nfse_bratevia_uba_204.tcIdentificacaoPessoaEmpresa();
            dest.Prestador.CpfCnpj = new nfse_bratevia_uba_204.tcCpfCnpj();
            dest.Prestador.CpfCnpj.ItemElementName = (orig.ConsultarNfseRpsEnvio.Prestador.CpfCnpj.ItemElementName == ItemChoiceType.Cpf) ? nfse_bratevia_uba_204.ItemChoiceType.Cpf : nfse_bratevia_uba_204.ItemChoiceType.Cnpj;
            dest.Prestador.CpfCnpj.Item = orig.ConsultarNfseRpsEnvio.Prestador.CpfCnpj.Item;
            dest.Prestador.InscricaoMunicipal = orig.ConsultarNfseRpsEnvio.Prestador.InscricaoMunicipal;

            dest.IdentificacaoRps = new nfse_bratevia_uba_204.tcIdentificacaoRps();
            dest.IdentificacaoRps.Numero = orig.ConsultarNfseRpsEnvio.IdentificacaoRps.Numero;
            dest.IdentificacaoRps.Serie = orig.ConsultarNfseRpsEnvio.IdentificacaoRps.Serie;
            dest.IdentificacaoRps.Tipo = orig.ConsultarNfseRpsEnvio.IdentificacaoRps.Tipo;

            return dest;
        }

        public nfsetipos.ConsultarNfseRpsResposta ConverteConsultarNfseRpsResposta(nfse_bratevia_uba_204.ConsultarNfseRpsResposta orig)
        {
            nfsetipos.ConsultarNfseRpsResposta dest = new nfsetipos.ConsultarNfseRpsResposta();

            // A message list is converted through ConverteListaMensagemRetorno; orig.Item must not
            // be null, because GetType is called on it.
            if (orig.Item.GetType() == typeof(nfse_bratevia_uba_204.ListaMensagemRetorno))
            {
                dest.Item = new nfsetipos.ListaMensagemRetorno();
                ConverteListaMensagemRetorno((nfse_bratevia_uba_204.ListaMensagemRetorno)orig.Item, (nfsetipos.ListaMensagemRetorno)dest.Item);
            }

            if (orig.Item.GetType() == typeof(nfse_bratevia_uba_204.tcCompNfse))
            {
                nfsetipos.tcCompNfse destCompNfse = new nfsetipos.tcCompNfse();

                destCompNfse.Nfse = new nfsetipos.tcNfse();
                destCompNfse.Nfse.InfNfse = new nfsetipos.tcInfNfse();


                var origNfse = ((nfse_bratevia_uba_204.tcCompNfse)orig.Item).Nfse.InfNfse;
                var destNfse = destCompNfse.Nfse.InfNfse;


                dest.Item = destCompNfse;
            }

            return dest;
        }

        /// <summary>
        /// Builds the range request from the provider, the first and last note numbers, and the
        /// page; all values are copied unchanged.
        /// </summary>
        public nfse_bratevia_uba_204.ConsultarNfseFaixaEnvio ConverteConsultarNfseEnvio(BeltaroConsultarNfseEnvio orig)
        {
            nfse_bratevia_uba_204.ConsultarNfseFaixaEnvio dest = new nfse_bratevia_uba_204.ConsultarNfseFaixaEnvio();

            dest.Prestador = new nfse_bratevia_uba_204.tcIdentificacaoPessoaEmpresa();
            dest.Prestador.CpfCnpj = new nfse_bratevia_uba_204.tcCpfCnpj();
            dest.Prestador.CpfCnpj.ItemElementName = (orig.ConsultarNfseFaixaEnvio.Prestador.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.Cpf) ? nfse_bratevia_uba_204.ItemChoiceType.Cpf : nfse_bratevia_uba_204.ItemChoiceType.Cnpj;
            dest.Prestador.CpfCnpj.Item = orig.ConsultarNfseFaixaEnvio.Prestador.CpfCnpj.Item;
            dest.Prestador.InscricaoMunicipal = orig.ConsultarNfseFaixaEnvio.Prestador.InscricaoMunicipal;

            dest.Faixa = new nfse_bratevia_uba_204.ConsultarNfseFaixaEnvioFaixa();
            dest.Faixa.NumeroNfseInicial = orig.ConsultarNfseFaixaEnvio.Faixa.NumeroNfseInicial;
            dest.Faixa.NumeroNfseFinal = orig.ConsultarNfseFaixaEnvio.Faixa.NumeroNfseFinal;

            dest.Pagina = orig.ConsultarNfseFaixaEnvio.Pagina;

            return dest;
        }

        public nfsetipos.ConsultarNfseFaixaResposta ConverteConsultarNfseResposta(nfse_bratevia_uba_204.ConsultarNfseFaixaResposta orig)
        {
            nfsetipos.ConsultarNfseFaixaResposta dest = new nfsetipos.ConsultarNfseFaixaResposta();

            // A message list is converted through ConverteListaMensagemRetorno; as elsewhere,
            // GetType requires a non-null orig.Item.
            if (orig.Item.GetType() == typeof(nfse_bratevia_uba_204.ListaMensagemRetorno))
            {
                dest.Item = new nfsetipos.ListaMensagemRetorno();
                ConverteListaMensagemRetorno((nfse_bratevia_uba_204.ListaMensagemRetorno)orig.Item, (nfsetipos.ListaMensagemRetorno)dest.Item);
            }

            if (orig.Item.GetType() == typeof(nfse_bratevia_uba_204.ConsultarNfseFaixaRespostaListaNfse))
            {
                dest.Item = new nfsetipos.ConsultarNfseFaixaRespostaListaNfse();
                tcCompNfse[] CompNfse = new tcCompNfse[1];
                CompNfse[0] = new tcCompNfse();

                nfse_bratevia_uba_204.ConsultarNfseFaixaRespostaListaNfse origCompNfse = (nfse_bratevia_uba_204.ConsultarNfseFaixaRespostaListaNfse)orig.Item;
                CompNfse[0].Nfse = new tcNfse();
                CompNfse[0].Nfse.versao = "2.00";
                CompNfse[0].Nfse.InfNfse = new tcInfNfse();

                var Nfse = origCompNfse.CompNfse[0].Nfse.InfNfse;
                var destNfse = CompNfse[0].Nfse.InfNfse;

                ((nfsetipos.ConsultarNfseFaixaRespostaListaNfse)dest.Item).CompNfse = CompNfse;
            }

            return dest;
        }

        /// <summary>
        /// Copies the cancellation request: Id, note identification, municipality and cancellation
        /// code. The Cpf/Cnpj choice maps only Cpf to Cpf.
        /// </summary>
        public nfse_bratevia_uba_204.CancelarNfseEnvio ConverteCancelarNfseEnvio(BeltaroCancelarNfseEnvio orig)
        {
            nfse_bratevia_uba_204.CancelarNfseEnvio dest = new nfse_bratevia_uba_204.CancelarNfseEnvio();
            dest.Pedido = new nfse_bratevia_uba_204.tcPedidoCancelamento();

            dest.Pedido.InfPedidoCancelamento = new nfse_bratevia_uba_204.tcInfPedidoCancelamento();
            dest.Pedido.InfPedidoCancelamento.Id = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.Id;
            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse = new nfse_bratevia_uba_204.tcIdentificacaoNfse();
            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj = new nfse_bratevia_uba_204.tcCpfCnpj();
            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.ItemElementName = (orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.Cpf) ? nfse_bratevia_uba_204.ItemChoiceType.Cpf : nfse_bratevia_uba_204.ItemChoiceType.Cnpj;
            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.Item = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.Item;
            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse.InscricaoMunicipal = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.InscricaoMunicipal;
            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero;
            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CodigoMunicipio = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CodigoMunicipio;
            dest.Pedido.InfPedidoCancelamento.CodigoCancelamento = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.CodigoCancelamento;




            return dest;
        }

        public nfsetipos.CancelarNfseResposta ConverteCancelarNfseResposta(nfse_bratevia_uba_204.CancelarNfseResposta orig)
        {
            nfsetipos.CancelarNfseResposta dest = new nfsetipos.CancelarNfseResposta();

            return dest;
        }

        /// <summary>
        /// Copies each message in order. A null or empty source list returns early and leaves
        /// dest.MensagemRetorno untouched.
        /// </summary>
        private void ConverteListaMensagemRetorno(nfse_bratevia_uba_204.ListaMensagemRetorno orig, nfsetipos.ListaMensagemRetorno dest)
        {
            if (orig.MensagemRetorno == null || orig.MensagemRetorno.Length == 0)
                return;

            dest.MensagemRetorno = new nfsetipos.tcMensagemRetorno[orig.MensagemRetorno.Length];

            for (int i = 0; i < orig.MensagemRetorno.Length; i++)
            {
                dest.MensagemRetorno[i] = new nfsetipos.tcMensagemRetorno();

                dest.MensagemRetorno[i].Codigo = orig.MensagemRetorno[i].Codigo;

                // When Codigo is set but Mensagem is exactly empty, the text after the first four
                // characters of Codigo becomes the message; for example, "E160 Invalid" gives "
                // Invalid", keeping the space. A Codigo shorter than four characters makes
                // Substring throw ArgumentOutOfRangeException, and a null Mensagem is copied as
                // null.
                if (orig.MensagemRetorno[i].Codigo != "" && orig.MensagemRetorno[i].Mensagem == "")
                {
                    dest.MensagemRetorno[i].Mensagem = orig.MensagemRetorno[i].Codigo.Substring(4);
                }
                else
                {
                    dest.MensagemRetorno[i].Mensagem = orig.MensagemRetorno[i].Mensagem;
                }
                dest.MensagemRetorno[i].Correcao = orig.MensagemRetorno[i].Correcao;
            }
        }

        /// <summary>
        /// Same copy for lot messages, but only Codigo and Mensagem are copied: Correcao stays
        /// unset, and no message is taken from Codigo.
        /// </summary>
        private void ConverteListaMensagemRetornoLote(nfse_bratevia_uba_204.ListaMensagemRetornoLote orig, nfsetipos.ListaMensagemRetorno dest)
        {
            if (orig.MensagemRetorno == null || orig.MensagemRetorno.Length == 0)
                return;

            dest.MensagemRetorno = new nfsetipos.tcMensagemRetorno[orig.MensagemRetorno.Length];

            for (int i = 0; i < orig.MensagemRetorno.Length; i++)
            {
                dest.MensagemRetorno[i] = new nfsetipos.tcMensagemRetorno();

                dest.MensagemRetorno[i].Codigo = orig.MensagemRetorno[i].Codigo;
                dest.MensagemRetorno[i].Mensagem = orig.MensagemRetorno[i].Mensagem;
            }
        }

        private void ConverteNfse(nfse_bratevia_uba_204.tcInfNfse nfseOrig, nfsetipos.tcInfNfse nfseDest)
        {
        }

        #endregion

        #region OUTROS MÉTODOS

        private String VerificaCredenciais(String operacao, tcCredenciais credenciais)
        {
            if (credenciais == null || credenciais.Usuario == null || credenciais.Usuario.Trim().Length == 0 ||
            credenciais.Senha == null || credenciais.Senha.Trim().Length == 0)
                return
            "<" + operacao + "Resposta>" +
            "<ListaMensagemRetorno>" +
            "<MensagemRetorno>" +
            "<Codigo>E99</Codigo>" +
            "<Mensagem>Credenciais nao informadas</Mensagem>" +
            "<Correcao>Informe credenciais: usuario/senha</Correcao>" +
            "</MensagemRetorno>" +
            "</ListaMensagemRetorno>" +
            "</" + operacao + "Resposta>";

            return null;
        }

        private String Transmite(String url, X509Certificate2 certificado, String operacao, String xml)
        {
            string soap =
            "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:nfse=\"http://homologacaouba.versatecnologia.com.br/webservice/nfse.wsdl\">" +
            "<soapenv:Header/>" +
            "<soapenv:Body>" +
            "<nfse:" + operacao + ">" +
            "<nfseCabecMsg>" +
            "<![CDATA[" + CABECALHO + "]]>" +
            "</nfseCabecMsg>" +
            "<nfseDadosMsg>" +
            "<![CDATA[" + xml + "]]>" +
            "</nfseDadosMsg>" +
            "</nfse:" + operacao + ">" +
            "</soapenv:Body>" +
            "</soapenv:Envelope>";

            Log.WriteLine("Soap: " + soap);

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);

            req.ClientCertificates.Add(certificado);
            req.Method = "POST";
            req.ContentType = "text/xml; charset=utf-8";
            string actionurl = "urn:uWebServiceIssDigitalIntf-IuWebServiceIssDigital#" + operacao;
            req.Headers["SOAPAction"] = actionurl;

            UTF8Encoding encoding = new UTF8Encoding();
            byte[] bytes = encoding.GetBytes(soap);

            req.ContentLength = bytes.Length;

            using Stream strm = req.GetRequestStream();
            strm.Write(bytes, 0, bytes.Length);
            strm.Close();
            // Get the response and relay it back to the client.
            using WebResponse webResp = req.GetResponse();
            using StreamReader sr = new StreamReader(webResp.GetResponseStream());
            String respPref = sr.ReadToEnd();
            sr.Close();

            return respPref;
        }

        /// <summary>
        /// Turns the raw lot reply into a ConsultarLoteRpsResposta string. It returns Situacao 4
        /// with rebuilt notes when any Numero element exists, and Situacao 3 with the reply's
        /// messages otherwise. Anything that throws, including MontaCompNfse, the settings file or
        /// a second parse failure, yields Situacao 1 with a fixed E99 message.
        /// </summary>
        public String ConverteConsultarLoteRpsRespostaOrig(String respPref, BeltaroConsultarLoteRpsEnvio envio)
        {
            String xmlRetorno = "";
            try
            {
                //XML
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                XmlNodeList nodesNumero = null;
                XmlNodeList nodesListaMensagem = null;
                XmlNodeList nodesMensagemRetorno = null;

                try
                {
                    // If this first parse fails, a declaration is prepended and the parse is
                    // retried once; a second failure goes to the outer catch.
                    xmlDoc.LoadXml(respPref);
                }
                catch
                {
                    respPref = "<?xml version=\"1.0\"?>" + respPref;
                    xmlDoc.LoadXml(respPref);
                }
                // The "*" argument matches elements named Numero in any namespace, wherever they
                // sit in the reply.
                nodesNumero = xmlDoc.GetElementsByTagName("Numero", "*");
                nodesListaMensagem = xmlDoc.GetElementsByTagName("ListaMensagemRetorno", "*");
                nodesMensagemRetorno = xmlDoc.GetElementsByTagName("MensagemRetorno", "*");

                // Success depends on any Numero element, not on CompNfse. If Numero exists but no
                // CompNfse does, the result is Situacao 4 with an empty ListaNfse.
                if (nodesNumero != null && nodesNumero.Count > 0)
                {
                    String CompNfse = "";
                    // Each CompNfse is rebuilt separately from its own OuterXml, and the provider
                    // CNPJ from the request drives the settings-file lookup for each note.
                    foreach (XmlNode nodeCompNfse in xmlDoc.GetElementsByTagName("CompNfse", "*"))
                        CompNfse += MontaCompNfse(nodeCompNfse.OuterXml, envio.ConsultarLoteRpsEnvio.Prestador.CpfCnpj.Item);
                    xmlRetorno = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><ConsultarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                                    "<Situacao>4</Situacao>" +
                                    "<ListaNfse>" +
                                    CompNfse +
                                    "</ListaNfse>" +
                                    "</ConsultarLoteRpsResposta>";
                }
                else
                {
                    XmlNodeList listaInformativo = xmlDoc.GetElementsByTagName("MensagemRetorno", "*");
                    String strRetorno = "";
                    // Situacao is fixed at "3" on the message path, whatever the reply states.
                    String situacaoLote = "3";
                    foreach (XmlNode node in listaInformativo)
                    {
                        // Child 0 and child 1 are taken by position as Codigo and Mensagem, and
                        // Correcao is left empty. A MensagemRetorno with fewer than two children
                        // makes Item return null, and InnerText then throws, which sends control
                        // to the catch below.
                        strRetorno += "<MensagemRetorno><Codigo>" + SecurityElement.Escape(node.ChildNodes.Item(0).InnerText) + "</Codigo><Mensagem>" + SecurityElement.Escape(node.ChildNodes.Item(1).InnerText) + "</Mensagem><Correcao></Correcao></MensagemRetorno>";
                    }

                    xmlRetorno = "<ConsultarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><Situacao>" + situacaoLote + "</Situacao><ListaMensagemRetorno>" + strRetorno + "</ListaMensagemRetorno></ConsultarLoteRpsResposta>";
                }
            }
            catch(Exception ex)
            {
                Log.WriteLine("Nota com erro 2(catch): " + ex.Message);
                // The exception message is only logged; the returned text carries a fixed E99
                // message and Situacao 1.
                xmlRetorno = "<ConsultarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><Situacao>1</Situacao><ListaMensagemRetorno><MensagemRetorno><Codigo>E99</Codigo><Mensagem>Erro de exceção no plugin_bratevia_uba_204</Mensagem><Correcao>Verficiar Log do integrador para identificar erro.</Correcao></MensagemRetorno></ListaMensagemRetorno></ConsultarLoteRpsResposta>";
            }
            return xmlRetorno;
        }

        /// <summary>
        /// Monta e coloca as tags adicionais do CompNfse que não existem no XML de resposta da prefeitura
        /// </summary>
        /// <param name="respPrefeitura">XML do retorno com os dados da nota, somente as tags referentes as notas do xml</param>
        /// <returns>um XML montado pelo integrador completo com todas as tags adicionais de CompNfse</returns>
        public static String MontaCompNfse(String respPrefeitura, String cnpj)
        {
            // Each call parses the given fragment or reply on its own, with no resolver, so the
            // result depends only on respPrefeitura and the settings file.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(respPrefeitura);
            // Numero, CodigoVerificacao and OptanteSimplesNacional match in any namespace, and the
            // first match in document order is used. The note number therefore has to come before
            // the Numero nested inside IdentificacaoRps.
            XmlNodeList nodesNumero = xmlDoc.GetElementsByTagName("Numero", "*");
            XmlNodeList nodesCodigoVerificacao = xmlDoc.GetElementsByTagName("CodigoVerificacao", "*");
            // IdentificacaoRps and DataEmissao are matched by qualified name: they are found when
            // unprefixed, whether in a default namespace or none, but not when written with a
            // prefix such as ns2:. A missing element makes the [0] lookup return null, and the
            // next access throws NullReferenceException.
            XmlNodeList nodesIdentificacaoRps = xmlDoc.GetElementsByTagName("IdentificacaoRps");
            XmlNodeList nodesDataEmissao = xmlDoc.GetElementsByTagName("DataEmissao");
            XmlNodeList nodesOptanteSimples = xmlDoc.GetElementsByTagName("OptanteSimplesNacional", "*");

            XmlNodeList nodesNfseSubstituida = xmlDoc.GetElementsByTagName("NfseSubstituida", "*");

            //identificacao rps

            String numeroRps = nodesIdentificacaoRps[0].ChildNodes[0].InnerText;
            // The IdentificacaoRps children are read by position as Numero, Serie and Tipo; with
            // fewer than three children, the indexer returns null and InnerText throws.
            String serieRps = nodesIdentificacaoRps[0].ChildNodes[1].InnerText;
            String tipoRps = nodesIdentificacaoRps[0].ChildNodes[2].InnerText;

            //data emissao
            String dataEmissao = nodesDataEmissao[0].InnerText;

            //Verificando se existe parametro para o numero da nota
            string numNotaNfse = "";
            // The settings file is read again for every note. When the provider's
            // numeroNotaPrefeitura entry is not "s", the number is normalized by
            // retornaNumeroNfse, so "123400000000057" becomes "57"; otherwise the service's text
            // is kept as is.
            if (!CarregaParamNumeroNotaPrefeitura(cnpj))
            {
                numNotaNfse = retornaNumeroNfse(nodesNumero[0].InnerText);
            }
            else
              numNotaNfse = nodesNumero[0].InnerText; //resgatar numero da resposta da prefeitura

            // IncentivoFiscal is always written as "2", whatever the reply contains.
            String IncentivoFiscal = "2";

            //DataEmissao deve ter o padrao yyyy-MM-ddTHH:mm:ss se tiver faltando o horario coloca T00:00:00
            if (dataEmissao.Length < 12)
                dataEmissao += "T00:00:00";

            // A date-only value in yyyy-MM-dd form (10 characters) gains "T00:00:00" above, giving
            // 19 characters. The same completed value fills the note DataEmissao, the RPS
            // DataEmissao and Competencia. Values taken from the reply are concatenated without
            // escaping.
            String retorno1 = "<CompNfse>" +
                               "<Nfse>" +
                               "<InfNfse>" +
                               "<Numero>" + numNotaNfse + "</Numero>" +
                               "<CodigoVerificacao>" + nodesCodigoVerificacao[0].InnerText + "</CodigoVerificacao>" +
                               "<DataEmissao>" + dataEmissao + "</DataEmissao>";


            // tags opcionais
            if (nodesNfseSubstituida != null && nodesNfseSubstituida.Count > 0)
            {
                // Only the text content of the first NfseSubstituida is written, so any child
                // elements inside it are flattened into their concatenated text.
                retorno1 += "<NfseSubstituida>" + nodesNfseSubstituida[0].InnerText + "</NfseSubstituida>";
            }

            // The RPS block is rebuilt from the values read above, not copied from the reply, and
            // its Status is fixed at 1.
            String Rps1 = retorno1 +
                                "<DeclaracaoPrestacaoServico>" +
                                     "<InfDeclaracaoPrestacaoServico>" +
                                         "<Rps>" +
                                             "<IdentificacaoRps>" +
                                                 "<Numero>" + numeroRps + "</Numero>" +
                                                 "<Serie>" + serieRps + "</Serie>" +
                                                 "<Tipo>" + tipoRps + "</Tipo>" +
                                             "</IdentificacaoRps>" +
                                             "<DataEmissao>" + dataEmissao + "</DataEmissao> " +
                                             "<Status>1</Status>" +
                                         "</Rps>" +
                                         "<Competencia>" + dataEmissao + "</Competencia>";

            // tags opcionais
            if (nodesOptanteSimples != null && nodesOptanteSimples.Count > 0)
                Rps1 += "<OptanteSimplesNacional>" + nodesOptanteSimples[0].InnerText + "</OptanteSimplesNacional>";

            //tag obrigatoria
            Rps1 += "<IncentivoFiscal>" + IncentivoFiscal + "</IncentivoFiscal>";

            Rps1 += "</InfDeclaracaoPrestacaoServico>" +
                                     "</DeclaracaoPrestacaoServico>" +
                                 "</InfNfse>" +
                             "</Nfse>" +
                             "</CompNfse>";

            return Rps1;
        }

        /// <summary>
        /// Uses the same success rule as the lot conversion: any Numero element. The rebuilt
        /// CompNfse elements sit directly under ConsultarNfseFaixaResposta with no ListaNfse
        /// wrapper, and neither form carries Situacao.
        /// </summary>
        public String ConverteConsultarNfseFaixaRespostaOrig(String respostaWS, BeltaroConsultarNfseEnvio envio)
        {
            String retorno = "";
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                XmlNodeList nodesNumero = null;

                try
                {
                    xmlDoc.LoadXml(respostaWS);

                }
                catch (Exception ex)
                {
                    // The first parse error is logged before the retry, which prepends a
                    // declaration; a second failure reaches the outer catch.
                    Log.WriteLine("ERRO ConverteConsultarNfseFaixaRespostaOrig: " + ex.Message);
                    respostaWS = "<?xml version=\"1.0\"?>" + respostaWS;
                    xmlDoc.LoadXml(respostaWS);
                }

                nodesNumero = xmlDoc.GetElementsByTagName("Numero", "*");


                if (nodesNumero != null && nodesNumero.Count > 0)
                {
                    String CompNfse = "";
                    foreach (XmlNode nodeCompNfse in xmlDoc.GetElementsByTagName("CompNfse", "*"))
                        CompNfse += MontaCompNfse(nodeCompNfse.OuterXml, envio.ConsultarNfseFaixaEnvio.Prestador.CpfCnpj.Item);
                    retorno = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><ConsultarNfseFaixaResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" + CompNfse + "</ConsultarNfseFaixaResposta>";
                }
                else
                {
                    XmlNodeList listaMensagemRetorno = xmlDoc.GetElementsByTagName("MensagemRetorno", "*");
                    String strRetorno = "";
                    foreach (XmlNode node in listaMensagemRetorno)
                    {
                        // Codigo and Mensagem are read by position as in the lot conversion, with
                        // Correcao left empty; fewer than two children leads to the catch.
                        strRetorno += "<MensagemRetorno><Codigo>" + SecurityElement.Escape(node.ChildNodes.Item(0).InnerText) + "</Codigo><Mensagem>" + SecurityElement.Escape(node.ChildNodes.Item(1).InnerText) + "</Mensagem><Correcao></Correcao></MensagemRetorno>";
                    }

                    retorno = "<ConsultarNfseFaixaResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno>" + strRetorno + "</ListaMensagemRetorno></ConsultarNfseFaixaResposta>";
                }
            }
            catch (Exception ex)
            {
                Log.WriteLine("Nota com erro 2: catch");
                // The exception message is escaped into Correcao, while the log line carries only
                // a fixed text.
                retorno = "<ConsultarNfseFaixaResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno><MensagemRetorno><Codigo>E99</Codigo><Mensagem>Erro de exceção no plugin_bratevia_uba_204</Mensagem><Correcao>" + SecurityElement.Escape(ex.Message) + "</Correcao></MensagemRetorno></ListaMensagemRetorno></ConsultarNfseFaixaResposta>";
            }

            return retorno;
 
        }

        private string LetraAmbiente(string psAmbiente)
        {
            if (psAmbiente == "h")
            {
                return "T";
            }
            else
            {
                return "P";
            }
        }

        /// <summary>
        /// Decides the cancellation outcome from the raw reply. Any Numero element means success,
        /// and MontaRetCancelamento then builds the RetCancelamento; otherwise each MensagemRetorno
        /// is copied using null-safe positional reads.
        /// </summary>
        public String ConverteCancelarNfseRespostaOrig(String respPref, BeltaroCancelarNfseEnvio envio)
        {
            String retorno = "";
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                XmlNodeList nodesNumero = null;
                // There is no retry with a prepended declaration here: a reply that fails to parse
                // goes straight to the catch.
                xmlDoc.LoadXml(respPref);
                nodesNumero = xmlDoc.GetElementsByTagName("Numero", "*");

                if (nodesNumero != null && nodesNumero.Count > 0)
                {
                    retorno = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><CancelarNfseResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" + MontaRetCancelamento(respPref, envio) + "</CancelarNfseResposta>";
                }
                else
                {
                    XmlNodeList listaMensagemRetorno = xmlDoc.GetElementsByTagName("MensagemRetorno", "*");
                    String strRetorno = "";

                    String codigo, mensagem, correcao;

                    foreach (XmlNode node in listaMensagemRetorno)
                    {
                        // Missing children give empty strings, and all three values are escaped,
                        // so a partial message still produces a well-formed element.
                        codigo = node.ChildNodes.Item(0) != null ? node.ChildNodes.Item(0).InnerText : "";
                        mensagem = node.ChildNodes.Item(1) != null ? node.ChildNodes.Item(1).InnerText : "";
                        correcao = node.ChildNodes.Item(2) != null ? node.ChildNodes.Item(2).InnerText : "";

                        strRetorno += "<MensagemRetorno><Codigo>" + SecurityElement.Escape(codigo) + "</Codigo><Mensagem>" + SecurityElement.Escape(mensagem) + "</Mensagem><Correcao>" + SecurityElement.Escape(correcao) + "</Correcao></MensagemRetorno>";
                    }

                    retorno = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><CancelarNfseResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno>" + strRetorno + "</ListaMensagemRetorno></CancelarNfseResposta>";
                }
            }
            catch
            {
                Log.WriteLine("Nota com erro 2: catch");
                // The bare catch discards the exception; only the fixed message is returned, with
                // no cause in Correcao.
                retorno = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><CancelarNfseResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno><MensagemRetorno><Codigo>E99</Codigo><Mensagem>Erro de exceção no plugin_rpptecnologiaws</Mensagem><Correcao>Verficiar Log do integrador para identificar erro.</Correcao></MensagemRetorno></ListaMensagemRetorno></CancelarNfseResposta>";
            }
            return retorno;
        }

        /// <summary>
        /// Builds the confirmation from the request envelope and the local clock. The document
        /// number is always written inside a Cnpj element, and CodigoCancelamento is fixed at 2,
        /// whatever code the request carried.
        /// </summary>
        public static String MontaRetCancelamento(String respPrefeitura, BeltaroCancelarNfseEnvio envio)
        {
            String numeroNfse = envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero;
            String cnpj = envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.Item;

            //Verificando se existe parametro para o numero da nota
            string numNotaNfse = "";
            // Same settings-file rule as MontaCompNfse: unless the setting is "s", the requested
            // number goes through retornaNumeroNfse, so a 15-character number loses its first four
            // characters and its leading zeros.
            if (!CarregaParamNumeroNotaPrefeitura(cnpj))
            {
                numNotaNfse = retornaNumeroNfse(numeroNfse);
            }
            else
              numNotaNfse = numeroNfse; //resgatar numero da resposta da prefeitura

            //DataEmissao deve ter o padrao YYYY-MM-DDThh:mm:ss
            string dataEmissao = System.DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");

            // DataHora is the local time at which this runs, formatted as yyyy-MM-ddTHH:mm:ss with
            // no offset. The InscricaoMunicipal and CodigoMunicipio values are concatenated
            // without escaping.
            String retorno1 = "<RetCancelamento>" +
                                "<NfseCancelamento versao=\"2.04\">" +
                                    "<Confirmacao>" +
                                        "<Pedido>" +
                                            "<InfPedidoCancelamento>" +
                                                "<IdentificacaoNfse>" +
                                                    "<Numero>" + numNotaNfse + "</Numero>" +
                                                    "<CpfCnpj><Cnpj>" + cnpj + "</Cnpj></CpfCnpj>" +
                                                    "<InscricaoMunicipal>" + envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.InscricaoMunicipal + "</InscricaoMunicipal>" +
                                                    "<CodigoMunicipio>" + envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CodigoMunicipio.ToString() + "</CodigoMunicipio>" +
                                                "</IdentificacaoNfse>" +
                                                "<CodigoCancelamento>2</CodigoCancelamento>" +
                                            "</InfPedidoCancelamento>" +
                                        "</Pedido>" +
                                        "<DataHora>" + dataEmissao + "</DataHora>" +
                                    "</Confirmacao>" +
                                "</NfseCancelamento>" +
                              "</RetCancelamento>";

            return retorno1;
        }

        /// <summary>
        /// Loads integrador_nfse.xml from the current working directory on every call, so a missing
        /// or malformed file throws here. Each child of the root is a provider entry whose first
        /// child holds the CNPJ and whose later siblings hold settings.
        /// </summary>
        public static bool CarregaParamNumeroNotaPrefeitura(string cnpj)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load("integrador_nfse.xml");


            // FirstChild.NextSibling skips the first top-level node, so the file must have one
            // node, normally the XML declaration, in front of its root element.
            XmlNode parentNode = xml.FirstChild.NextSibling;
            String retorno = "";
            foreach (XmlNode node in parentNode)
            {
                // Every child of the root must have a first child node; an entry with no children
                // makes primeiroFilho null, and InnerText then throws.
                XmlNode primeiroFilho = node.FirstChild;

                // The match uses exact string equality on the first child's text, so the CNPJ in
                // the file must be written with the same characters as in the request, with or
                // without punctuation alike.
                if (primeiroFilho.InnerText.Equals(cnpj))
                {
                    primeiroFilho = primeiroFilho.NextSibling;
                    while (primeiroFilho != null)
                    {
                        // Every later sibling named numeroNotaPrefeitura overwrites retorno, so
                        // the last one in the last matching entry wins.
                        if (primeiroFilho.LocalName.Equals("numeroNotaPrefeitura"))
                            retorno = primeiroFilho.InnerText;

                        primeiroFilho = primeiroFilho.NextSibling;
                    }
                }
            }
            // Only an exact lowercase "s" returns true. "S", " s" or no entry at all return false,
            // which means the number is normalized by retornaNumeroNfse.
            return retorno.Equals("s");
        }

        /// <summary>
        /// Retorna o numero da nota como inteiro, retirando o agrupador quando tiver mais de 11 digitos
        /// </summary>
        /// <param name="numeroNfse"></param>
        /// <returns></returns>
        public static String retornaNumeroNfse(String numeroNfse)
        {
            int retorno = 0;
            // More than 11 characters after trimming means the first four characters of the
            // untrimmed text are dropped and the rest is parsed as Int64 to shed leading zeros:
            // "123400000000057" becomes "57".
            if (numeroNfse.Trim().Length > 11)
            {
                numeroNfse = Int64.Parse(numeroNfse.Substring(4)).ToString();
            }

            if (numeroNfse != null && numeroNfse != "")
            {
                try
                {
                    // The value must fit in Int32. On failure the first character is dropped and
                    // the parse retried, so "A123" gives "123", while "99999999999" overflows both
                    // attempts and throws. An empty string skips parsing and returns "0".
                    retorno = Int32.Parse(numeroNfse);
                }
                catch
                {
                    retorno = Int32.Parse(numeroNfse.Substring(1));
                }
            }

            return retorno.ToString();
        }

        /// <summary>
        /// Accepts a member name or its numeric value as text, then Enum.IsDefined rejects numbers
        /// that are not members: "99" parses but is not defined. Null, empty or rejected input
        /// throws InvalidOperationException with the message from RetornoErrotpRetPisCofins.
        /// </summary>
        public static ParamsRTC.TSTipoRetPISCofins ConverteTSTipoRetPISCofins(string codigoStr)
        {
            if (string.IsNullOrEmpty(codigoStr))
                throw new InvalidOperationException(RetornoErrotpRetPisCofins("TpRetPisCofins"));
            ParamsRTC.TSTipoRetPISCofins codigoInt;
            // When TryParse fails, codigoInt holds the default value, which may be defined, so
            // isInt has to be checked as well.
            bool isInt = Enum.TryParse<ParamsRTC.TSTipoRetPISCofins>(codigoStr, out codigoInt);
            bool isDefined = Enum.IsDefined(typeof(ParamsRTC.TSTipoRetPISCofins), codigoInt);
            if (!isInt || !isDefined)
                throw new InvalidOperationException(RetornoErrotpRetPisCofins("TpRetPisCofins"));
            return codigoInt;
        }

        /// <summary>
        /// Builds the user-facing message that names the missing or invalid field; the field name
        /// appears twice, inside brackets.
        /// </summary>
        public static string RetornoErrotpRetPisCofins(string campoTpRetPisCofins)
        {
            return "O campo obrigatório [ " + campoTpRetPisCofins + " ] não foi informado no XML enviado pelo BeltaroDMS ou está inválido!Verifique os dados de envio, realize acerto ou atualização no BeltaroDMS para que seja enviado o campo obrigatório [" + campoTpRetPisCofins + " ]";
        }

        /// <summary>
        /// Maps a service-list code written as "NN.NN" to the enum member with the same digits by
        /// exact string comparison, so "14.01" gives Item1401. Codes without the dot, with spaces,
        /// or not in the chain, such as "07.14", fall through to Item0101, and a null argument
        /// throws on Equals.
        /// </summary>
        public nfse_bratevia_uba_204.tsItemListaServico RetornItemLista(string itemlista)
        {
            if (itemlista.Equals("01.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0101;
            else if (itemlista.Equals("01.02"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0102;
            else if (itemlista.Equals("01.03"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0103;
            else if (itemlista.Equals("01.04"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0104;
            else if (itemlista.Equals("01.05"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0105;
            else if (itemlista.Equals("01.06"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0106;
            else if (itemlista.Equals("01.07"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0107;
            else if (itemlista.Equals("01.08"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0108;
            else if (itemlista.Equals("02.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0201;
            else if (itemlista.Equals("03.02"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0302;
            else if (itemlista.Equals("03.03"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0303;
            else if (itemlista.Equals("03.04"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0304;
            else if (itemlista.Equals("03.05"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0305;
            else if (itemlista.Equals("04.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0401;
            else if (itemlista.Equals("04.02"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0402;
            else if (itemlista.Equals("04.03"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0403;
            else if (itemlista.Equals("04.04"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0404;
            else if (itemlista.Equals("04.05"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0405;
            else if (itemlista.Equals("04.06"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0406;
            else if (itemlista.Equals("04.07"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0407;
            else if (itemlista.Equals("04.08"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0408;
            else if (itemlista.Equals("04.09"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0409;
            else if (itemlista.Equals("04.10"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0410;
            else if (itemlista.Equals("04.11"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0411;
            else if (itemlista.Equals("04.12"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0412;
            else if (itemlista.Equals("04.13"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0413;
            else if (itemlista.Equals("04.14"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0414;
            else if (itemlista.Equals("04.15"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0415;
            else if (itemlista.Equals("04.16"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0416;
            else if (itemlista.Equals("04.17"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0417;
            else if (itemlista.Equals("04.18"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0418;
            else if (itemlista.Equals("04.19"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0419;
            else if (itemlista.Equals("04.20"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0420;
            else if (itemlista.Equals("04.21"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0421;
            else if (itemlista.Equals("04.22"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0422;
            else if (itemlista.Equals("04.23"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0423;
            else if (itemlista.Equals("05.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0501;
            else if (itemlista.Equals("05.02"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0502;
            else if (itemlista.Equals("05.03"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0503;
            else if (itemlista.Equals("05.04"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0504;
            else if (itemlista.Equals("05.05"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0505;
            else if (itemlista.Equals("05.06"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0506;
            else if (itemlista.Equals("05.07"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0507;
            else if (itemlista.Equals("05.08"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0508;
            else if (itemlista.Equals("05.09"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0509;
            else if (itemlista.Equals("06.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0601;
            else if (itemlista.Equals("06.02"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0602;
            else if (itemlista.Equals("06.03"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0603;
            else if (itemlista.Equals("06.04"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0604;
            else if (itemlista.Equals("06.05"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0605;
            else if (itemlista.Equals("07.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0701;
            else if (itemlista.Equals("07.02"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0702;
            else if (itemlista.Equals("07.03"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0703;
            else if (itemlista.Equals("07.04"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0704;
            else if (itemlista.Equals("07.05"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0705;
            else if (itemlista.Equals("07.06"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0706;
            else if (itemlista.Equals("07.07"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0707;
            else if (itemlista.Equals("07.08"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0708;
            else if (itemlista.Equals("07.09"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0709;
            else if (itemlista.Equals("07.10"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0710;
            else if (itemlista.Equals("07.11"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0711;
            else if (itemlista.Equals("07.12"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0712;
            else if (itemlista.Equals("07.13"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0713;
            else if (itemlista.Equals("07.16"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0716;
            else if (itemlista.Equals("07.17"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0717;
            else if (itemlista.Equals("07.18"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0718;
            else if (itemlista.Equals("07.19"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0719;
            else if (itemlista.Equals("07.20"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0720;
            else if (itemlista.Equals("07.21"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0721;
            else if (itemlista.Equals("07.22"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0722;
            else if (itemlista.Equals("08.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0801;
            else if (itemlista.Equals("08.02"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0802;
            else if (itemlista.Equals("09.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0901;
            else if (itemlista.Equals("09.02"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0902;
            else if (itemlista.Equals("09.03"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item0903;
            else if (itemlista.Equals("10.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1001;
            else if (itemlista.Equals("10.02"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1002;
            else if (itemlista.Equals("10.03"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1003;
            else if (itemlista.Equals("10.04"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1004;
            else if (itemlista.Equals("10.05"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1005;
            else if (itemlista.Equals("10.06"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1006;
            else if (itemlista.Equals("10.07"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1007;
            else if (itemlista.Equals("10.08"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1008;
            else if (itemlista.Equals("10.09"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1009;
            else if (itemlista.Equals("10.10"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1010;
            else if (itemlista.Equals("11.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1101;
            else if (itemlista.Equals("11.02"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1102;
            else if (itemlista.Equals("11.03"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1103;
            else if (itemlista.Equals("11.04"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1104;
            else if (itemlista.Equals("12.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1201;
            else if (itemlista.Equals("12.02"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1202;
            else if (itemlista.Equals("12.03"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1203;
            else if (itemlista.Equals("12.04"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1204;
            else if (itemlista.Equals("12.05"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1205;
            else if (itemlista.Equals("12.06"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1206;
            else if (itemlista.Equals("12.07"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1207;
            else if (itemlista.Equals("12.08"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1208;
            else if (itemlista.Equals("12.09"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1209;
            else if (itemlista.Equals("12.10"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1210;
            else if (itemlista.Equals("12.11"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1211;
            else if (itemlista.Equals("12.12"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1212;
            else if (itemlista.Equals("12.13"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1213;
            else if (itemlista.Equals("12.14"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1214;
            else if (itemlista.Equals("12.15"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1215;
            else if (itemlista.Equals("12.16"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1216;
            else if (itemlista.Equals("12.17"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1217;
            else if (itemlista.Equals("13.02"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1302;
            else if (itemlista.Equals("13.03"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1303;
            else if (itemlista.Equals("13.04"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1304;
            else if (itemlista.Equals("13.05"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1305;
            else if (itemlista.Equals("14.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1401;
            else if (itemlista.Equals("14.02"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1402;
            else if (itemlista.Equals("14.03"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1403;
            else if (itemlista.Equals("14.04"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1404;
            else if (itemlista.Equals("14.05"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1405;
            else if (itemlista.Equals("14.06"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1406;
            else if (itemlista.Equals("14.07"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1407;
            else if (itemlista.Equals("14.08"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1408;
            else if (itemlista.Equals("14.09"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1409;
            else if (itemlista.Equals("14.10"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1410;
            else if (itemlista.Equals("14.11"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1411;
            else if (itemlista.Equals("14.12"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1412;
            else if (itemlista.Equals("14.13"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1413;
            else if (itemlista.Equals("15.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1501;
            else if (itemlista.Equals("15.02"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1502;
            else if (itemlista.Equals("15.03"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1503;
            else if (itemlista.Equals("15.04"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1504;
            else if (itemlista.Equals("15.05"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1505;
            else if (itemlista.Equals("15.06"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1506;
            else if (itemlista.Equals("15.07"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1507;
            else if (itemlista.Equals("15.08"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1508;
            else if (itemlista.Equals("15.09"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1509;
            else if (itemlista.Equals("15.10"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1510;
            else if (itemlista.Equals("15.11"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1511;
            else if (itemlista.Equals("15.12"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1512;
            else if (itemlista.Equals("15.13"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1513;
            else if (itemlista.Equals("15.14"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1514;
            else if (itemlista.Equals("15.15"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1515;
            else if (itemlista.Equals("15.16"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1516;
            else if (itemlista.Equals("15.17"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1517;
            else if (itemlista.Equals("15.18"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1518;
            else if (itemlista.Equals("16.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1601;
            else if (itemlista.Equals("17.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1701;
            else if (itemlista.Equals("17.02"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1702;
            else if (itemlista.Equals("17.03"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1703;
            else if (itemlista.Equals("17.04"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1704;
            else if (itemlista.Equals("17.05"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1705;
            else if (itemlista.Equals("17.06"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1706;
            else if (itemlista.Equals("17.08"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1708;
            else if (itemlista.Equals("17.09"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1709;
            else if (itemlista.Equals("17.10"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1710;
            else if (itemlista.Equals("17.11"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1711;
            else if (itemlista.Equals("17.12"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1712;
            else if (itemlista.Equals("17.13"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1713;
            else if (itemlista.Equals("17.14"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1714;
            else if (itemlista.Equals("17.15"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1715;
            else if (itemlista.Equals("17.16"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1716;
            else if (itemlista.Equals("17.17"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1717;
            else if (itemlista.Equals("17.18"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1718;
            else if (itemlista.Equals("17.19"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1719;
            else if (itemlista.Equals("17.20"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1720;
            else if (itemlista.Equals("17.21"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1721;
            else if (itemlista.Equals("17.22"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1722;
            else if (itemlista.Equals("17.23"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1723;
            else if (itemlista.Equals("17.24"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1724;
            else if (itemlista.Equals("18.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1801;
            else if (itemlista.Equals("19.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item1901;
            else if (itemlista.Equals("20.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item2001;
            else if (itemlista.Equals("20.02"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item2002;
            else if (itemlista.Equals("20.03"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item2003;
            else if (itemlista.Equals("21.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item2101;
            else if (itemlista.Equals("22.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item2201;
            else if (itemlista.Equals("23.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item2301;
            else if (itemlista.Equals("24.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item2401;
            else if (itemlista.Equals("25.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item2501;
            else if (itemlista.Equals("25.02"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item2502;
            else if (itemlista.Equals("25.03"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item2503;
            else if (itemlista.Equals("25.04"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item2504;
            else if (itemlista.Equals("26.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item2601;
            else if (itemlista.Equals("27.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item2701;
            else if (itemlista.Equals("28.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item2801;
            else if (itemlista.Equals("29.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item2901;
            else if (itemlista.Equals("30.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item3001;
            else if (itemlista.Equals("31.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item3101;
            else if (itemlista.Equals("32.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item3201;
            else if (itemlista.Equals("33.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item3301;
            else if (itemlista.Equals("34.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item3401;
            else if (itemlista.Equals("35.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item3501;
            else if (itemlista.Equals("36.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item3601;
            else if (itemlista.Equals("37.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item3701;
            else if (itemlista.Equals("38.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item3801;
            else if (itemlista.Equals("39.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item3901;
            else if (itemlista.Equals("40.01"))
                return nfse_bratevia_uba_204.tsItemListaServico.Item4001;
            else
                return nfse_bratevia_uba_204.tsItemListaServico.Item0101;
        }

        /// <summary>
        /// Matches a two-letter state code without regard to case, so "mg" gives MG. No trimming is
        /// done: " MG" or any unknown code falls back to DF, and a null argument throws on ToUpper.
        /// </summary>
        public nfse_bratevia_uba_204.tsUf SelecionaUF(string estado)
        {
            if (estado.ToUpper().Equals("AC"))
                return nfse_bratevia_uba_204.tsUf.AC;
            else if (estado.ToUpper().Equals("AL"))
                return nfse_bratevia_uba_204.tsUf.AL;
            else if (estado.ToUpper().Equals("AM"))
                return nfse_bratevia_uba_204.tsUf.AM;
            else if (estado.ToUpper().Equals("AP"))
                return nfse_bratevia_uba_204.tsUf.AP;
            else if (estado.ToUpper().Equals("BA"))
                return nfse_bratevia_uba_204.tsUf.BA;
            else if (estado.ToUpper().Equals("CE"))
                return nfse_bratevia_uba_204.tsUf.CE;
            else if (estado.ToUpper().Equals("DF"))
                return nfse_bratevia_uba_204.tsUf.DF;
            else if (estado.ToUpper().Equals("ES"))
                return nfse_bratevia_uba_204.tsUf.ES;
            else if (estado.ToUpper().Equals("GO"))
                return nfse_bratevia_uba_204.tsUf.GO;
            else if (estado.ToUpper().Equals("MA"))
                return nfse_bratevia_uba_204.tsUf.MA;
            else if (estado.ToUpper().Equals("MG"))
                return nfse_bratevia_uba_204.tsUf.MG;
            else if (estado.ToUpper().Equals("MS"))
                return nfse_bratevia_uba_204.tsUf.MS;
            else if (estado.ToUpper().Equals("MT"))
                return nfse_bratevia_uba_204.tsUf.MT;
            else if (estado.ToUpper().Equals("PA"))
                return nfse_bratevia_uba_204.tsUf.PA;
            else if (estado.ToUpper().Equals("PB"))
                return nfse_bratevia_uba_204.tsUf.PB;
            else if (estado.ToUpper().Equals("PE"))
                return nfse_bratevia_uba_204.tsUf.PE;
            else if (estado.ToUpper().Equals("PI"))
                return nfse_bratevia_uba_204.tsUf.PI;
            else if (estado.ToUpper().Equals("PR"))
                return nfse_bratevia_uba_204.tsUf.PR;
            else if (estado.ToUpper().Equals("RJ"))
                return nfse_bratevia_uba_204.tsUf.RJ;
            else if (estado.ToUpper().Equals("RN"))
                return nfse_bratevia_uba_204.tsUf.RN;
            else if (estado.ToUpper().Equals("RO"))
                return nfse_bratevia_uba_204.tsUf.RO;
            else if (estado.ToUpper().Equals("RR"))
                return nfse_bratevia_uba_204.tsUf.RR;
            else if (estado.ToUpper().Equals("RS"))
                return nfse_bratevia_uba_204.tsUf.RS;
            else if (estado.ToUpper().Equals("SC"))
                return nfse_bratevia_uba_204.tsUf.SC;
            else if (estado.ToUpper().Equals("SE"))
                return nfse_bratevia_uba_204.tsUf.SE;
            else if (estado.ToUpper().Equals("SP"))
                return nfse_bratevia_uba_204.tsUf.SP;
            else if (estado.ToUpper().Equals("TO"))
                return nfse_bratevia_uba_204.tsUf.TO;
            else
                return nfse_bratevia_uba_204.tsUf.DF;
        }

        #endregion
    }
}
