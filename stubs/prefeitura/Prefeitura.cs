// Stands in for the city of Ubá's NfseWS SOAP service (ABRASF 2.04), which can't be reached here:
// a small working replacement that answers ConsultarLoteRps, ConsultarNfsePorRps and
// ConsultarNfsePorFaixa from a data file of the NFS-e that the city has issued, grouped by lote.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

namespace prefeitura
{
    /// <summary>
    /// Serves SOAP requests with an HttpListener on one background thread, one request at a time.
    /// Atende takes the first element inside Body as the operation, parses the text of its
    /// nfseDadosMsg as the ABRASF request, reloads the data file on every request and dispatches on
    /// the operation's local name. The answer is escaped into an outputXML element inside an
    /// element named after the operation plus Response, in the operation's namespace. Any exception
    /// becomes a status 500 soap:Fault carrying its message. Elements are found by local name in
    /// any namespace, Texto reads a missing one as empty text, and an NFS-e counts as the
    /// prestador's when the CpfCnpj texts are equal.
    /// </summary>
    public class Prefeitura
    {
        private const string ABRASF = "http://www.abrasf.org.br/nfse.xsd";
        private readonly string arquivoDados;

        public Prefeitura(string arquivoDados)
        {
            this.arquivoDados = arquivoDados;
        }

        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("uso: prefeitura <url-prefix> [data-file]");
                Environment.Exit(2);
            }
            new Prefeitura(args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "nfse.xml")).Inicia(args[0]);
            Console.WriteLine("NfseWS em " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public HttpListener Inicia(string prefixo)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefixo);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext ctx;
                    try
                    {
                        ctx = listener.GetContext();
                    }
                    catch (Exception ex) when (ex is HttpListenerException || ex is ObjectDisposedException)
                    {
                        return; // stopped
                    }
                    Atende(ctx);
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private void Atende(HttpListenerContext ctx)
        {
            string resposta;
            try
            {
                XmlDocument envelope = new XmlDocument();
                envelope.Load(ctx.Request.InputStream);
                XmlElement operacao = Elementos(envelope.DocumentElement, "Body").Single().ChildNodes.OfType<XmlElement>().First();
                XmlDocument pedido = new XmlDocument();
                pedido.LoadXml(Elementos(operacao, "nfseDadosMsg").Single().InnerText);
                XmlDocument dados = new XmlDocument();
                dados.Load(arquivoDados);

                string saida;
                switch (operacao.LocalName)
                {
                    case "ConsultarLoteRps": saida = ConsultarLoteRps(pedido, dados); break;
                    case "ConsultarNfsePorRps": saida = ConsultarNfsePorRps(pedido, dados); break;
                    case "ConsultarNfsePorFaixa": saida = ConsultarNfsePorFaixa(pedido, dados); break;
                    default: throw new NotSupportedException("Operação desconhecida: " + operacao.LocalName);
                }
                resposta = "<" + operacao.LocalName + "Response xmlns=\"" + operacao.NamespaceURI + "\"><outputXML>" + SecurityElement.Escape(saida) + "</outputXML></" + operacao.LocalName + "Response>";
            }
            catch (Exception ex)
            {
                ctx.Response.StatusCode = 500;
                resposta = "<soap:Fault><faultcode>soap:Client</faultcode><faultstring>" + SecurityElement.Escape(ex.Message) + "</faultstring></soap:Fault>";
            }
            byte[] bytes = Encoding.UTF8.GetBytes("<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" + resposta + "</soap:Body></soap:Envelope>");
            ctx.Response.ContentType = "text/xml; charset=utf-8";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        private static string ConsultarLoteRps(XmlDocument pedido, XmlDocument dados)
        {
            string protocolo = Texto(pedido, "Protocolo");
            foreach (XmlNode lote in Elementos(dados, "Lote"))
            {
                List<XmlElement> notas = Elementos(lote, "CompNfse").ToList();
                if (Texto(lote, "Protocolo") == protocolo && notas.All(n => DoPrestador(n, pedido)))
                    return "<ConsultarLoteRpsResposta xmlns=\"" + ABRASF + "\"><Situacao>4</Situacao><ListaNfse>" + string.Concat(notas.Select(n => n.OuterXml)) + "</ListaNfse></ConsultarLoteRpsResposta>";
            }
            return Erro("E86", "Número do protocolo de recebimento do lote inexistente na base de dados do município", "Confira o protocolo e o prestador informados");
        }

        private static string ConsultarNfsePorRps(XmlDocument pedido, XmlDocument dados)
        {
            XmlElement rps = Elementos(pedido, "IdentificacaoRps").Single();
            foreach (XmlElement nota in Elementos(dados, "CompNfse"))
            {
                XmlElement rpsNota = Elementos(nota, "IdentificacaoRps").First();
                if (DoPrestador(nota, pedido) && Texto(rpsNota, "Numero").TrimStart('0') == Texto(rps, "Numero").TrimStart('0') &&
                    Texto(rpsNota, "Serie") == Texto(rps, "Serie") && Texto(rpsNota, "Tipo") == Texto(rps, "Tipo"))
                    return "<ConsultarNfseRpsResposta xmlns=\"" + ABRASF + "\">" + nota.OuterXml + "</ConsultarNfseRpsResposta>";
            }
            return Erro("E84", "RPS não encontrado na base de dados do município", "Confira o número, a série e o tipo do RPS");
        }

        private static string ConsultarNfsePorFaixa(XmlDocument pedido, XmlDocument dados)
        {
            long inicial = long.Parse(Texto(pedido, "NumeroNfseInicial")), final = long.Parse(Texto(pedido, "NumeroNfseFinal"));
            List<XmlElement> notas = Elementos(dados, "CompNfse").Where(n => DoPrestador(n, pedido) && long.Parse(Texto(n, "Numero")) >= inicial && long.Parse(Texto(n, "Numero")) <= final).ToList();
            if (notas.Count == 0)
                return Erro("E112", "Nenhuma NFS-e encontrada na faixa informada", "Confira os números inicial e final da faixa");
            string pagina = Texto(pedido, "Pagina");
            return "<ConsultarNfseFaixaResposta xmlns=\"" + ABRASF + "\"><ListaNfse>" + string.Concat(notas.Select(n => n.OuterXml)) + "<Pagina>" + (pagina == "" ? "1" : pagina) + "</Pagina></ListaNfse></ConsultarNfseFaixaResposta>";
        }

        /// <summary>
        /// A NFS-e é do prestador (CPF/CNPJ) do pedido
        /// </summary>
        private static bool DoPrestador(XmlElement nota, XmlDocument pedido)
        {
            return Texto(Elementos(nota, "Prestador").First(), "CpfCnpj") == Texto(Elementos(pedido, "Prestador").Single(), "CpfCnpj");
        }

        private static string Erro(string codigo, string mensagem, string correcao)
        {
            return "<ListaMensagemRetorno xmlns=\"" + ABRASF + "\"><MensagemRetorno><Codigo>" + codigo + "</Codigo><Mensagem>" + mensagem + "</Mensagem><Correcao>" + correcao + "</Correcao></MensagemRetorno></ListaMensagemRetorno>";
        }

        /// <summary>
        /// Os elementos descendentes com esse nome local, em qualquer namespace
        /// </summary>
        private static IEnumerable<XmlElement> Elementos(XmlNode no, string nome)
        {
            return no.SelectNodes(".//*[local-name()='" + nome + "']").OfType<XmlElement>();
        }

        private static string Texto(XmlNode no, string nome)
        {
            XmlElement elemento = Elementos(no, nome).FirstOrDefault();
            return elemento == null ? "" : elemento.InnerText.Trim();
        }
    }
}
