/*
 * Exercises the Ubá 2.04 plug-in in two ways. The three queries go through IPluginSolucao to the
 * NfseWS at PrefeituraFixture.Url with a null certificate and are checked on the XML left in
 * resposta. The conversions call the plug-in's public Converte and Monta helpers, RetornItemLista
 * and SelecionaUF directly. Envios are written as XML text and read with XmlSerializer into the
 * nfsetipos classes, so the element names in these strings must match those classes' property
 * names. Results are checked by local element name through Valores, which ignores namespaces, so
 * one check fits both the integrador's layout and the city's.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using nfsecomum;
using nfsetipos;
using Xunit;
using Cidade = nfse_bratevia_uba_204;
using static plugin_bratevia_uba_204.Tests.PrefeituraFixture;

namespace plugin_bratevia_uba_204.Tests
{
    public class PluginTests : IClassFixture<PrefeituraFixture>
    {
        /// <summary>
        /// xUnit builds a new instance of this class for each test, so every test gets its own
        /// plug-in; solucao is that same object seen through the interface the integrador calls.
        /// </summary>
        private readonly plugins.plugin_bratevia_uba_204 plugin = new plugins.plugin_bratevia_uba_204();
        private readonly IPluginSolucao solucao;
        private readonly string url;

        /// <summary>
        /// Runs before each test, so a test that switches the culture does not carry its choice
        /// into the next one.
        /// </summary>
        public PluginTests(PrefeituraFixture prefeitura)
        {
            CultureInfo.CurrentCulture = new CultureInfo("pt-BR"); // as the integrador runs
            solucao = plugin;
            url = prefeitura.Url;
        }

        /// <summary>
        /// Reads a whole envio from text; XmlSerializer throws InvalidOperationException when the
        /// root element's name does not match the type, so each string must open with the class
        /// name, as BeltaroConsultarLoteRpsEnvio does.
        /// </summary>
        private static T Le<T>(string xml)
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));
        }

        /// <summary>
        /// Serializes with the object's runtime type, so the city's classes are written under their
        /// own XmlType namespaces; the tests search this text with Contains, so they depend on
        /// exact element names and number formats.
        /// </summary>
        private static string Escreve(object dados)
        {
            StringWriter texto = new StringWriter();
            new XmlSerializer(dados.GetType()).Serialize(texto, dados);
            return texto.ToString();
        }

        /// <summary>
        /// Returns the text of every element with this local name in any namespace, in document
        /// order and including nested ones. For a CompNfse whose RPS is 00001, Numero yields the
        /// NFS-e number followed by 00001, which is why the expected lists below alternate the two.
        /// </summary>
        private static string[] Valores(string xml, string nome)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.GetElementsByTagName(nome, "*").Cast<XmlNode>().Select(n => n.InnerText).ToArray();
        }

        /// <summary>
        /// resposta starts null and is filled through ref; Ambiente h and the fixed prestador are
        /// sent, and only the protocol varies.
        /// </summary>
        private string ConsultaLote(string protocolo)
        {
            string resposta = null;
            solucao.BeltaroConsultarLoteRps(Le<BeltaroConsultarLoteRpsEnvio>("<BeltaroConsultarLoteRpsEnvio><Ambiente>h</Ambiente><ConsultarLoteRpsEnvio>" + Prestador(A) +
                "<Protocolo>" + protocolo + "</Protocolo></ConsultarLoteRpsEnvio></BeltaroConsultarLoteRpsEnvio>"), url, null, ref resposta);
            return resposta;
        }

        /// <summary>
        /// Sends serie 1 and tipo 1, and only the RPS number varies; the Prefeitura service
        /// compares RPS numbers with leading zeros trimmed on both sides, so 2 and 00002 match
        /// either way.
        /// </summary>
        private string ConsultaRps(string numero)
        {
            string resposta = null;
            solucao.BeltaroConsultarNfseRps(Le<BeltaroConsultarNfseRpsEnvio>("<BeltaroConsultarNfseRpsEnvio><Ambiente>p</Ambiente><ConsultarNfseRpsEnvio><IdentificacaoRps><Numero>" + numero +
                "</Numero><Serie>1</Serie><Tipo>1</Tipo></IdentificacaoRps>" + Prestador(A) + "</ConsultarNfseRpsEnvio></BeltaroConsultarNfseRpsEnvio>"), url, null, ref resposta);
            return resposta;
        }

        /// <summary>
        /// Always asks for page 1 of the range.
        /// </summary>
        private string ConsultaFaixa(string inicial, string final)
        {
            string resposta = null;
            solucao.BeltaroConsultarNfse(Le<BeltaroConsultarNfseEnvio>("<BeltaroConsultarNfseEnvio><Ambiente>h</Ambiente><ConsultarNfseFaixaEnvio>" + Prestador(A) + "<Faixa><NumeroNfseInicial>" + inicial +
                "</NumeroNfseInicial><NumeroNfseFinal>" + final + "</NumeroNfseFinal></Faixa><Pagina>1</Pagina></ConsultarNfseFaixaEnvio></BeltaroConsultarNfseEnvio>"), url, null, ref resposta);
            return resposta;
        }

        /// <summary>
        /// Builds one RPS of 1000.00 whose PIS 6.50 and COFINS 30.00 agree with the rates 0.65 and
        /// 3.00 in ComplementoServico (1000 x 0.65% = 6.50, 1000 x 3% = 30.00), plus CSLL 10.00. A
        /// null tpRet leaves the tpRetPisCofins element out altogether, and the lower-case Uf mg
        /// lets a test see the UF come out in upper case.
        /// </summary>
        private static BeltaroEnviarLoteRpsEnvio Lote(string tomador = "<Cnpj>99888777000166</Cnpj>", string tpRet = "3", string cst = "05", string rps = "42")
        {
            return Le<BeltaroEnviarLoteRpsEnvio>("<BeltaroEnviarLoteRpsEnvio><EnviarLoteRpsEnvio><LoteRps Id=\"L7\"><NumeroLote>7</NumeroLote><CpfCnpj><Cnpj>" + A + "</Cnpj></CpfCnpj>" +
                "<QuantidadeRps>1</QuantidadeRps><ListaRps><Rps><InfDeclaracaoPrestacaoServico><Rps><IdentificacaoRps><Numero>" + rps + "</Numero><Serie>1</Serie><Tipo>1</Tipo></IdentificacaoRps>" +
                "<DataEmissao>2026-12-10</DataEmissao><Status>1</Status></Rps><Competencia>2026-12-10</Competencia><Servico><Valores><ValorServicos>1000.00</ValorServicos>" +
                "<ValorPis>6.50</ValorPis><ValorCofins>30.00</ValorCofins><ValorCsll>10.00</ValorCsll></Valores><ItemListaServico>14.01</ItemListaServico><CodigoNbs>1.2001</CodigoNbs>" +
                (tpRet == null ? "" : "<tpRetPisCofins>" + tpRet + "</tpRetPisCofins>") + "</Servico>" + Prestador(A) + "<Tomador><IdentificacaoTomador><CpfCnpj>" + tomador +
                "</CpfCnpj></IdentificacaoTomador><RazaoSocial>Serra Verde Ltda</RazaoSocial><Endereco><Endereco>Rua A</Endereco><Numero>1</Numero><CodigoMunicipio>3169901</CodigoMunicipio>" +
                "<Uf>mg</Uf></Endereco><Contato><Telefone>3235310000</Telefone><Email>frota@serraverde.com.br</Email></Contato></Tomador></InfDeclaracaoPrestacaoServico></Rps></ListaRps>" +
                "</LoteRps></EnviarLoteRpsEnvio><ComplementoServicos><ComplementoServico><Servico><Valores><AliquotaPis>0.65</AliquotaPis><AliquotaCofins>3.00</AliquotaCofins>" +
                "<CSTPisCofins>" + cst + "</CSTPisCofins></Valores><MunicipioIncidencia>3169901</MunicipioIncidencia></Servico></ComplementoServico></ComplementoServicos></BeltaroEnviarLoteRpsEnvio>");
        }

        /// <summary>
        /// Cancels with Id C1, municipality 3169901 and code 2, which the cancellation tests expect
        /// back unchanged in the city's request.
        /// </summary>
        private static BeltaroCancelarNfseEnvio Cancelamento(string cnpj, string numero)
        {
            return Le<BeltaroCancelarNfseEnvio>("<BeltaroCancelarNfseEnvio><CancelarNfseEnvio><Pedido><InfPedidoCancelamento Id=\"C1\"><IdentificacaoNfse><Numero>" + numero +
                "</Numero><CpfCnpj><Cnpj>" + cnpj + "</Cnpj></CpfCnpj><InscricaoMunicipal>12345</InscricaoMunicipal><CodigoMunicipio>3169901</CodigoMunicipio></IdentificacaoNfse>" +
                "<CodigoCancelamento>2</CodigoCancelamento></InfPedidoCancelamento></Pedido></CancelarNfseEnvio></BeltaroCancelarNfseEnvio>");
        }

        /// <summary>
        /// VersaoFormatada is expected as v4, a space and a timestamp in dd/MM/yyyy HH:mm:ss.
        /// Substring(3) drops v4 and the space, and the parsed time must lie between a fixed lower
        /// bound and one minute from now.
        /// </summary>
        [Fact]
        public void Versao_e_URLs()
        {
            string versao = null, producao = null, homologacao = null;
            solucao.Versao(ref versao);
            solucao.RetornaURLs(ref producao, ref homologacao);

            Assert.Equal("4", versao);
            Assert.Equal("http://nfe.uba.mg.gov.br/webservices/2.04/servicos", producao);
            Assert.Equal("http://homologacaouba.versatecnologia.com.br/webservice/servicos", homologacao);
            string formatada = plugins.plugin_bratevia_uba_204.VersaoFormatada();
            Assert.StartsWith("v4 ", formatada);
            Assert.InRange(DateTime.ParseExact(formatada.Substring(3), "dd/MM/yyyy HH:mm:ss", null), new DateTime(2026, 1, 1), DateTime.Now.AddMinutes(1));
        }

        /// <summary>
        /// The test expects protocol 900 to hold two NFS-e of this prestador, so Situacao 4 appears
        /// once and Numero pairs each NFS-e number with its RPS number.
        /// </summary>
        [Fact]
        public void ConsultarLoteRps_devolve_cada_NFSe_do_lote()
        {
            string resposta = ConsultaLote("900");

            Assert.Equal(new[] { "4" }, Valores(resposta, "Situacao"));
            Assert.Equal(new[] { "202600000000021", "00001", "202600000000022", "00002" }, Valores(resposta, "Numero"));
            Assert.Equal(new[] { "AAA111", "BBB222" }, Valores(resposta, "CodigoVerificacao"));
        }

        [Fact]
        public void ConsultarNfseRps_devolve_a_NFSe_do_RPS()
        {
            string resposta = ConsultaRps("2");

            Assert.Equal(new[] { "202600000000022", "00002" }, Valores(resposta, "Numero"));
            Assert.Equal(new[] { "BBB222" }, Valores(resposta, "CodigoVerificacao"));
        }

        [Fact]
        public void ConsultarNfse_devolve_as_NFSe_da_faixa_do_prestador()
        {
            // The range spans three numbers, but only two NFS-e are expected back.
            string resposta = ConsultaFaixa("202600000000021", "202600000000023");

            Assert.Equal(new[] { "202600000000021", "00001", "202600000000022", "00002" }, Valores(resposta, "Numero"));
            Assert.Equal(new[] { "AAA111", "BBB222" }, Valores(resposta, "CodigoVerificacao"));

            // Builds a minimal city CompNfse whose number and RPS number end in n and whose
            // verification code is C plus n; for n = 1 the number is 202600000000021.
            Func<string, string> comp = n => "<CompNfse><Nfse><InfNfse><Numero>20260000000002" + n + "</Numero><CodigoVerificacao>C" + n + "</CodigoVerificacao><DataEmissao>2026-12-01</DataEmissao>" +
                "<DeclaracaoPrestacaoServico><InfDeclaracaoPrestacaoServico><Rps><IdentificacaoRps><Numero>" + n + "</Numero><Serie>1</Serie><Tipo>1</Tipo></IdentificacaoRps>" +
                "<DataEmissao>2026-12-01</DataEmissao></Rps></InfDeclaracaoPrestacaoServico></DeclaracaoPrestacaoServico></InfNfse></Nfse></CompNfse>";
            // The envio carries only the prestador, which is all
            // ConverteConsultarNfseFaixaRespostaOrig gets besides the city's raw XML in the ABRASF
            // namespace.
            BeltaroConsultarNfseEnvio envio = Le<BeltaroConsultarNfseEnvio>("<BeltaroConsultarNfseEnvio><ConsultarNfseFaixaEnvio>" + Prestador(A) + "</ConsultarNfseFaixaEnvio></BeltaroConsultarNfseEnvio>");
            Assert.Equal(new[] { "C1", "C2" }, Valores(plugin.ConverteConsultarNfseFaixaRespostaOrig("<ConsultarNfseFaixaResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaNfse>" +
                comp("1") + comp("2") + "</ListaNfse></ConsultarNfseFaixaResposta>", envio), "CodigoVerificacao"));
        }

        [Fact]
        public void Consultas_sem_NFSe_devolvem_a_mensagem_da_cidade()
        {
            // An unknown protocol is expected to come back with Situacao 3 and the city's E86
            // message, while the missing RPS and the empty range pass the city's E84 and E112
            // codes through.
            Assert.Equal(new[] { "3" }, Valores(ConsultaLote("999"), "Situacao"));
            Assert.Equal(new[] { "E86" }, Valores(ConsultaLote("999"), "Codigo"));
            Assert.Equal(new[] { "E86" }, Valores(ConsultaLote("901"), "Codigo")); // lote of another prestador
            Assert.Equal(new[] { "E84" }, Valores(ConsultaRps("9"), "Codigo"));
            Assert.Equal(new[] { "E112" }, Valores(ConsultaFaixa("1", "2"), "Codigo"));
        }

        [Fact]
        public void ConverteEnviarLoteRpsEnvio_leva_o_lote_ao_layout_da_cidade()
        {
            CultureInfo.CurrentCulture = new CultureInfo("en-US"); // the values don't hang on the host's culture
            Cidade.EnviarLoteRpsEnvio dest = plugin.ConverteEnviarLoteRpsEnvio(Lote());
            string xml = Escreve(dest);

            // The asserts below trace the defaults of Lote: RPS 42 padded to 00042, CodigoNbs
            // 1.2001 with its dot removed, Uf mg put in upper case, and the CNPJ choice of the
            // tomador kept as Cnpj.
            Assert.Equal("2.04", dest.LoteRps.versao);
            Assert.Equal(A, dest.LoteRps.Prestador.CpfCnpj.Item);
            Assert.Contains("<Numero>00042</Numero>", xml);
            Assert.Contains("<ValorPis>6.50</ValorPis>", xml);
            Assert.Contains("<ValorCofins>30.00</ValorCofins>", xml);
            Assert.Contains("<ValorCsll>10.00</ValorCsll>", xml);
            Assert.Contains("<Cst>05</Cst>", xml);
            Assert.Contains("<pAliqPis>0.65</pAliqPis>", xml);
            Assert.Contains("<tpRetPisCofins>3</tpRetPisCofins>", xml);
            Assert.Contains("<ItemListaServico>14.01</ItemListaServico>", xml);
            Assert.Contains("<CodigoNbs>12001</CodigoNbs>", xml);
            Assert.Contains("<MunicipioIncidencia>3169901</MunicipioIncidencia>", xml);
            Assert.Contains("<Cnpj>99888777000166</Cnpj>", xml);
            Assert.Contains("<Uf>MG</Uf>", xml);
            Assert.Contains("<Telefone>3235310000</Telefone>", xml);
            Assert.Contains("<Email>frota@serraverde.com.br</Email>", xml);

            // Without a tomador the test expects ValorPis 0, even though tpRetPisCofins is still
            // 3.
            BeltaroEnviarLoteRpsEnvio semTomador = Lote();
            semTomador.EnviarLoteRpsEnvio.LoteRps.ListaRps[0].InfDeclaracaoPrestacaoServico.Tomador = null;
            Assert.Equal(0m, plugin.ConverteEnviarLoteRpsEnvio(semTomador).LoteRps.ListaRps[0].InfDeclaracaoPrestacaoServico.Servico.Valores.ValorPis);
        }

        /// <summary>
        /// Each row gives tpRetPisCofins and whether PIS, COFINS and CSLL are retained: 3 keeps all
        /// three, 4 PIS and COFINS, 5 only PIS, 6 only COFINS, 7 COFINS and CSLL, 8 only CSLL, 9
        /// PIS and CSLL, 2 none. A tomador with a CPF gets none even with 3.
        /// </summary>
        [Theory]
        [InlineData("<Cnpj>99888777000166</Cnpj>", "3", true, true, true)]
        [InlineData("<Cnpj>99888777000166</Cnpj>", "4", true, true, false)]
        [InlineData("<Cnpj>99888777000166</Cnpj>", "5", true, false, false)]
        [InlineData("<Cnpj>99888777000166</Cnpj>", "6", false, true, false)]
        [InlineData("<Cnpj>99888777000166</Cnpj>", "7", false, true, true)]
        [InlineData("<Cnpj>99888777000166</Cnpj>", "8", false, false, true)]
        [InlineData("<Cnpj>99888777000166</Cnpj>", "9", true, false, true)]
        [InlineData("<Cnpj>99888777000166</Cnpj>", "2", false, false, false)]
        [InlineData("<Cpf>12345678909</Cpf>", "3", false, false, false)]
        public void Retencao_de_PIS_COFINS_CSLL_so_para_tomador_com_CNPJ(string tomador, string tpRet, bool pis, bool cofins, bool csll)
        {
            Cidade.tcValoresDeclaracaoServico valores = plugin.ConverteEnviarLoteRpsEnvio(Lote(tomador, tpRet)).LoteRps.ListaRps[0].InfDeclaracaoPrestacaoServico.Servico.Valores;

            // A value that is not retained must come out as 0, and for PIS and COFINS the rate
            // must also be marked not specified, so the serializer leaves it out.
            Assert.Equal(pis ? 6.50m : 0m, valores.ValorPis);
            Assert.Equal(pis, valores.pAliqPisSpecified);
            Assert.Equal(cofins ? 30.00m : 0m, valores.ValorCofins);
            Assert.Equal(cofins, valores.pAliqCofinsSpecified);
            Assert.Equal(csll ? 10.00m : 0m, valores.ValorCsll);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("42")]
        public void TpRetPisCofins_ausente_ou_desconhecido_e_recusado(string tpRet)
        {
            // A missing element and the unknown code 42 are both refused with the same exception,
            // whose message is the one RetornoErrotpRetPisCofins builds for the field name
            // TpRetPisCofins.
            InvalidOperationException erro = Assert.Throws<InvalidOperationException>(() => plugin.ConverteEnviarLoteRpsEnvio(Lote(tpRet: tpRet)));

            Assert.Equal(plugins.plugin_bratevia_uba_204.RetornoErrotpRetPisCofins("TpRetPisCofins"), erro.Message);
        }

        /// <summary>
        /// CST 05 passes through and the unknown 99 becomes 01; with tpRet 8, where only CSLL is
        /// retained, no Cst element is written at all.
        /// </summary>
        [Theory]
        [InlineData("05", "3", "05")]
        [InlineData("99", "3", "01")]
        [InlineData("05", "8", null)] // no PIS nor COFINS: no CST
        public void Cst_do_PIS_COFINS(string cst, string tpRet, string esperado)
        {
            string xml = Escreve(plugin.ConverteEnviarLoteRpsEnvio(Lote(cst: cst, tpRet: tpRet)));

            if (esperado == null)
                Assert.DoesNotContain("<Cst>", xml);
            else
                Assert.Contains("<Cst>" + esperado + "</Cst>", xml);
        }

        /// <summary>
        /// Numbers shorter than five digits are padded with leading zeros (42 becomes 00042);
        /// longer ones such as 123456 stay as they are.
        /// </summary>
        [Theory]
        [InlineData("42", "00042")]
        [InlineData("123456", "123456")]
        public void Numero_do_RPS_tem_ao_menos_cinco_digitos(string numero, string esperado)
        {
            Assert.Equal(esperado, plugin.ConverteEnviarLoteRpsEnvio(Lote(rps: numero)).LoteRps.ListaRps[0].InfDeclaracaoPrestacaoServico.Rps.IdentificacaoRps.Numero);
        }

        /// <summary>
        /// Both lookups fall back instead of throwing: an unknown item gives Item0101 and an
        /// unknown UF gives DF, and UFs are matched without regard to case.
        /// </summary>
        [Fact]
        public void Item_de_servico_e_UF_da_cidade()
        {
            Assert.Equal(Cidade.tsItemListaServico.Item0702, plugin.RetornItemLista("07.02"));
            Assert.Equal(Cidade.tsItemListaServico.Item0101, plugin.RetornItemLista("99.99"));
            Assert.Equal(Cidade.tsUf.SP, plugin.SelecionaUF("sp"));
            Assert.Equal(Cidade.tsUf.DF, plugin.SelecionaUF("XX"));
        }

        [Theory]
        [InlineData(A, "202600000000021", "202600000000021")] // s: the city's number
        [InlineData(B, "202600000000021", "21")] // n: without the year
        [InlineData(B, "1234", "1234")]
        public void Numero_da_NFSe_segundo_numeroNotaPrefeitura(string cnpj, string numero, string esperado)
        {
            // MontaCompNfse and MontaRetCancelamento must give the same number. With the second
            // row's CNPJ, 202600000000021 comes back as 21, as if its first four digits and then
            // its leading zeros were dropped, while 1234 comes back unchanged.
            Assert.Equal(esperado, Valores(plugins.plugin_bratevia_uba_204.MontaCompNfse(Nota(numero, "X", "1", cnpj), cnpj), "Numero")[0]);
            Assert.Equal(esperado, Valores(plugins.plugin_bratevia_uba_204.MontaRetCancelamento("", Cancelamento(cnpj, numero)), "Numero")[0]);
        }

        [Fact]
        public void ConverteCancelarNfse_envio_e_resposta_da_cidade()
        {
            BeltaroCancelarNfseEnvio envio = Cancelamento(A, "202600000000021");
            Cidade.tcInfPedidoCancelamento pedido = plugin.ConverteCancelarNfseEnvio(envio).Pedido.InfPedidoCancelamento;
            // The raw answer holds only the NFS-e number, so the 3169901 checked in the converted
            // answer has to come from the envio.
            string resposta = plugin.ConverteCancelarNfseRespostaOrig("<CancelarNfseResposta><RetCancelamento><NfseCancelamento><Confirmacao><Pedido><InfPedidoCancelamento><IdentificacaoNfse>" +
                "<Numero>202600000000021</Numero></IdentificacaoNfse></InfPedidoCancelamento></Pedido></Confirmacao></NfseCancelamento></RetCancelamento></CancelarNfseResposta>", envio);

            Assert.Equal("C1", pedido.Id);
            Assert.Equal("202600000000021", pedido.IdentificacaoNfse.Numero);
            Assert.Equal(Cidade.ItemChoiceType.Cnpj, pedido.IdentificacaoNfse.CpfCnpj.ItemElementName);
            Assert.Equal(A, pedido.IdentificacaoNfse.CpfCnpj.Item);
            Assert.Equal(3169901, pedido.IdentificacaoNfse.CodigoMunicipio);
            Assert.Equal(2, pedido.CodigoCancelamento);
            Assert.Equal(new[] { "202600000000021" }, Valores(resposta, "Numero"));
            Assert.Equal(new[] { "3169901" }, Valores(resposta, "CodigoMunicipio"));
        }

        [Fact]
        public void Resposta_de_cancelamento_com_erro()
        {
            BeltaroCancelarNfseEnvio envio = Cancelamento(A, "202600000000021");
            string erro = plugin.ConverteCancelarNfseRespostaOrig("<CancelarNfseResposta><ListaMensagemRetorno><MensagemRetorno><Codigo>E79</Codigo><Mensagem>NFS-e já cancelada</Mensagem>" +
                "<Correcao>Nada a fazer</Correcao></MensagemRetorno></ListaMensagemRetorno></CancelarNfseResposta>", envio);

            Assert.Equal(new[] { "E79" }, Valores(erro, "Codigo"));
            Assert.Equal(new[] { "NFS-e já cancelada" }, Valores(erro, "Mensagem"));
            Assert.Equal(new[] { "Nada a fazer" }, Valores(erro, "Correcao"));
            // A truncated answer cannot be read, and the plug-in is expected to turn that failure
            // into an E99 message instead of throwing.
            Assert.Equal(new[] { "E99" }, Valores(plugin.ConverteCancelarNfseRespostaOrig("<CancelarNfseResposta", envio), "Codigo"));
            BeltaroConsultarNfseEnvio faixa = Le<BeltaroConsultarNfseEnvio>("<BeltaroConsultarNfseEnvio><ConsultarNfseFaixaEnvio>" + Prestador(A) + "</ConsultarNfseFaixaEnvio></BeltaroConsultarNfseEnvio>");
            // Valores parses the result, so this also checks that the exception's text is escaped
            // before it is put into the XML.
            Assert.Equal(new[] { "E99" }, Valores(plugin.ConverteConsultarNfseFaixaRespostaOrig("<a><<b/></a>", faixa), "Codigo")); // the exception's message holds '<'
        }

        [Fact]
        public void Converte_as_respostas_da_cidade()
        {
            // The first message has its text inside Codigo and an empty Mensagem; the second is
            // complete and must pass through unchanged.
            Cidade.ListaMensagemRetorno lista = new Cidade.ListaMensagemRetorno { MensagemRetorno = new[] {
                new Cidade.tcMensagemRetorno { Codigo = "E160Prestador não habilitado", Mensagem = "" },
                new Cidade.tcMensagemRetorno { Codigo = "E10", Mensagem = "RPS já informado", Correcao = "Informe outro número" } } };
            Cidade.tcCompNfse compNfse = new Cidade.tcCompNfse { Nfse = new Cidade.tcNfse { InfNfse = new Cidade.tcInfNfse() } };

            // Situacao is copied as is, and the city's message list becomes the integrador's
            // ListaMensagemRetorno.
            ConsultarLoteRpsResposta comErro = plugin.ConverteConsultarLoteRpsResposta(new Cidade.ConsultarLoteRpsResposta { Situacao = 3, Item = lista });
            tcMensagemRetorno[] mensagens = ((ListaMensagemRetorno)comErro.Item).MensagemRetorno;
            Assert.Equal(3, comErro.Situacao);
            Assert.Equal("Prestador não habilitado", mensagens[0].Mensagem); // taken from the code
            Assert.Equal(new[] { "E10", "RPS já informado", "Informe outro número" }, new[] { mensagens[1].Codigo, mensagens[1].Mensagem, mensagens[1].Correcao });

            // A ListaMensagemRetornoLote in the lote answer is also turned into a plain
            // ListaMensagemRetorno.
            ConsultarLoteRpsResposta doLote = plugin.ConverteConsultarLoteRpsResposta(new Cidade.ConsultarLoteRpsResposta { Item = new Cidade.ListaMensagemRetornoLote {
                MensagemRetorno = new[] { new Cidade.tcMensagemRetornoLote { Codigo = "E4", Mensagem = "Lote em processamento" } } } });
            Assert.Equal("Lote em processamento", ((ListaMensagemRetorno)doLote.Item).MensagemRetorno.Single().Mensagem);

            ConsultarLoteRpsResposta comNfse = plugin.ConverteConsultarLoteRpsResposta(new Cidade.ConsultarLoteRpsResposta { Situacao = 4,
                Item = new Cidade.ConsultarLoteRpsRespostaListaNfse { CompNfse = new[] { compNfse } } });
            // The CompNfse is copied with versao set to 2.00, although the city's tcNfse here had
            // none.
            Assert.Equal("2.00", ((ConsultarLoteRpsRespostaListaNfse)comNfse.Item).CompNfse.Single().Nfse.versao);

            // The RPS and range queries keep the kind of their Item: an NFS-e stays an NFS-e and a
            // message list stays a message list.
            Assert.IsType<tcCompNfse>(plugin.ConverteConsultarNfseRpsResposta(new Cidade.ConsultarNfseRpsResposta { Item = compNfse }).Item);
            Assert.IsType<ListaMensagemRetorno>(plugin.ConverteConsultarNfseRpsResposta(new Cidade.ConsultarNfseRpsResposta { Item = lista }).Item);
            Assert.IsType<ConsultarNfseFaixaRespostaListaNfse>(plugin.ConverteConsultarNfseResposta(new Cidade.ConsultarNfseFaixaResposta {
                Item = new Cidade.ConsultarNfseFaixaRespostaListaNfse { CompNfse = new[] { compNfse } } }).Item);
            Assert.IsType<ListaMensagemRetorno>(plugin.ConverteConsultarNfseResposta(new Cidade.ConsultarNfseFaixaResposta { Item = lista }).Item);
        }
    }
}
