/*
 * Writes a temporary XML file with two batches of invoices, finds a free loopback port and starts
 * the prefeitura stub there with that file. Url points at the stub's service path, and Dispose
 * closes the listener and then deletes the file.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace plugin_bratevia_uba_204.Tests
{
    /// <summary>
    /// Starts stubs/prefeitura on a free port of this machine, on the tests' own NFS-e.
    /// </summary>
    public class PrefeituraFixture : IDisposable
    {
        /// <summary>
        /// CNPJ of both notes in batch 900, numbers ending 21 and 22.
        /// </summary>
        public const string A = "11222333000181"; // numeroNotaPrefeitura s
        /// <summary>
        /// CNPJ of the only note in batch 901, so A is on two notes and B on one.
        /// </summary>
        public const string B = "44555666000172"; // numeroNotaPrefeitura n
        public readonly string Url;
        private readonly HttpListener listener;
        private readonly string dados = Path.GetTempFileName();

        public PrefeituraFixture()
        {
            File.WriteAllText(dados, "<Prefeitura xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                "<Lote><Protocolo>900</Protocolo>" + Nota("202600000000021", "AAA111", "00001", A) + Nota("202600000000022", "BBB222", "00002", A) + "</Lote>" +
                "<Lote><Protocolo>901</Protocolo>" + Nota("202600000000023", "CCC333", "00003", B) + "</Lote></Prefeitura>");
            // Binding port 0 makes the OS choose an unused port, which is read and then released
            // for the stub.
            TcpListener livre = new TcpListener(IPAddress.Loopback, 0);
            livre.Start();
            int porta = ((IPEndPoint)livre.LocalEndpoint).Port;
            livre.Stop();
            listener = new prefeitura.Prefeitura(dados).Inicia("http://localhost:" + porta + "/");
            Url = "http://localhost:" + porta + "/webservices/2.04/servicos";
        }

        public static string Prestador(string cnpj)
        {
            return "<Prestador><CpfCnpj><Cnpj>" + cnpj + "</Cnpj></CpfCnpj><InscricaoMunicipal>12345</InscricaoMunicipal></Prestador>";
        }

        /// <summary>
        /// Every note gets the same dates, RPS series 1 and type 1; only number, code, RPS number
        /// and CNPJ vary.
        /// </summary>
        public static string Nota(string numero, string codigo, string rps, string cnpj)
        {
            return "<CompNfse><Nfse><InfNfse><Numero>" + numero + "</Numero><CodigoVerificacao>" + codigo + "</CodigoVerificacao><DataEmissao>2026-12-01T10:00:00</DataEmissao>" +
                "<DeclaracaoPrestacaoServico><InfDeclaracaoPrestacaoServico><Rps><IdentificacaoRps><Numero>" + rps + "</Numero><Serie>1</Serie><Tipo>1</Tipo></IdentificacaoRps>" +
                "<DataEmissao>2026-12-01</DataEmissao><Status>1</Status></Rps><Competencia>2026-12-01</Competencia>" + Prestador(cnpj) +
                "<OptanteSimplesNacional>2</OptanteSimplesNacional><IncentivoFiscal>2</IncentivoFiscal></InfDeclaracaoPrestacaoServico></DeclaracaoPrestacaoServico></InfNfse></Nfse></CompNfse>";
        }

        public void Dispose()
        {
            // Stops the stub before its data file is deleted.
            listener.Close();
            File.Delete(dados);
        }
    }
}
