// Stand-in for the integrador NFS-e's own nfsetipos: the envios that it reads from the
// BeltaroDMS's XML (ABRASF layout) and hands to the plug-in, with the members that the plug-in reads.
using System;
using System.Xml.Serialization;

namespace nfsetipos
{
    /// <summary>
    /// Plain classes for XmlSerializer whose element names are the property names, so any XML read
    /// into them must use exactly these names. Each value paired with a Specified flag follows the
    /// serializer's rule: the flag is set when the element is read, and when it is false the
    /// element is left out on writing. tcCpfCnpj keeps the digits in Item and records in
    /// ItemElementName whether they came as Cnpj or Cpf. Competencia and DataEmissao are read and
    /// written as xs:date, without a time.
    /// </summary>
    public class BeltaroConsultarLoteRpsEnvio
    {
        public string Ambiente { get; set; }
        public ConsultarLoteRpsEnvio ConsultarLoteRpsEnvio { get; set; }
    }

    public class ConsultarLoteRpsEnvio
    {
        public tcIdentificacaoPessoaEmpresa Prestador { get; set; }
        public string Protocolo { get; set; }
    }

    public class BeltaroConsultarNfseRpsEnvio
    {
        public string Ambiente { get; set; }
        public ConsultarNfseRpsEnvio ConsultarNfseRpsEnvio { get; set; }
    }

    public class ConsultarNfseRpsEnvio
    {
        public tcIdentificacaoRps IdentificacaoRps { get; set; }
        public tcIdentificacaoPessoaEmpresa Prestador { get; set; }
    }

    public class BeltaroConsultarNfseEnvio
    {
        public string Ambiente { get; set; }
        public ConsultarNfseFaixaEnvio ConsultarNfseFaixaEnvio { get; set; }
    }

    public class ConsultarNfseFaixaEnvio
    {
        public tcIdentificacaoPessoaEmpresa Prestador { get; set; }
        public ConsultarNfseFaixaEnvioFaixa Faixa { get; set; }
        public string Pagina { get; set; }
    }

    public class ConsultarNfseFaixaEnvioFaixa
    {
        public string NumeroNfseInicial { get; set; }
        public string NumeroNfseFinal { get; set; }
    }

    public class BeltaroEnviarLoteRpsEnvio
    {
        public EnviarLoteRpsEnvio EnviarLoteRpsEnvio { get; set; }
        [XmlArrayItem("ComplementoServico")]
        public tcComplementoServico[] ComplementoServicos { get; set; }
    }

    public class EnviarLoteRpsEnvio
    {
        public tcLoteRps LoteRps { get; set; }
    }

    public class tcLoteRps
    {
        [XmlAttribute]
        public string Id { get; set; }
        public string NumeroLote { get; set; }
        public tcCpfCnpj CpfCnpj { get; set; }
        public string InscricaoMunicipal { get; set; }
        public int QuantidadeRps { get; set; }
        [XmlArrayItem("Rps")]
        public tcDeclaracaoPrestacaoServico[] ListaRps { get; set; }
    }

    public class tcDeclaracaoPrestacaoServico
    {
        public tcInfDeclaracaoPrestacaoServico InfDeclaracaoPrestacaoServico { get; set; }
    }

    public class tcInfDeclaracaoPrestacaoServico
    {
        public tcInfRps Rps { get; set; }
        [XmlElement(DataType = "date")]
        public DateTime Competencia { get; set; }
        public tcDadosServico Servico { get; set; }
        public tcIdentificacaoPessoaEmpresa Prestador { get; set; }
        public tcDadosTomador Tomador { get; set; }
        public sbyte RegimeEspecialTributacao { get; set; }
        [XmlIgnore]
        public bool RegimeEspecialTributacaoSpecified { get; set; }
        public sbyte OptanteSimplesNacional { get; set; }
        public sbyte IncentivoFiscal { get; set; }
    }

    public class tcInfRps
    {
        [XmlAttribute]
        public string Id { get; set; }
        public tcIdentificacaoRps IdentificacaoRps { get; set; }
        [XmlElement(DataType = "date")]
        public DateTime DataEmissao { get; set; }
        public sbyte Status { get; set; }
        public tcIdentificacaoRps RpsSubstituido { get; set; }
    }

    public class tcIdentificacaoRps
    {
        public string Numero { get; set; }
        public string Serie { get; set; }
        public sbyte Tipo { get; set; }
    }

    public class tcDadosServico
    {
        public tcValoresDeclaracaoServico Valores { get; set; }
        public sbyte IssRetido { get; set; }
        public sbyte ResponsavelRetencao { get; set; }
        public string ItemListaServico { get; set; }
        public int CodigoCnae { get; set; }
        [XmlIgnore]
        public bool CodigoCnaeSpecified { get; set; }
        public string CodigoTributacaoMunicipio { get; set; }
        public string CodigoNbs { get; set; }
        public string Discriminacao { get; set; }
        public int CodigoMunicipio { get; set; }
        public string CodigoPais { get; set; }
        public sbyte ExigibilidadeISS { get; set; }
        public string NumeroProcesso { get; set; }
        public string tpRetPisCofins { get; set; }
    }

    public class tcValoresDeclaracaoServico
    {
        public decimal ValorServicos { get; set; }
        public decimal ValorDeducoes { get; set; }
        [XmlIgnore]
        public bool ValorDeducoesSpecified { get; set; }
        public decimal ValorPis { get; set; }
        [XmlIgnore]
        public bool ValorPisSpecified { get; set; }
        public decimal ValorCofins { get; set; }
        [XmlIgnore]
        public bool ValorCofinsSpecified { get; set; }
        public decimal ValorInss { get; set; }
        [XmlIgnore]
        public bool ValorInssSpecified { get; set; }
        public decimal ValorIr { get; set; }
        [XmlIgnore]
        public bool ValorIrSpecified { get; set; }
        public decimal ValorCsll { get; set; }
        [XmlIgnore]
        public bool ValorCsllSpecified { get; set; }
        public decimal OutrasRetencoes { get; set; }
        [XmlIgnore]
        public bool OutrasRetencoesSpecified { get; set; }
        public decimal ValorIss { get; set; }
        [XmlIgnore]
        public bool ValorIssSpecified { get; set; }
        public decimal Aliquota { get; set; }
        [XmlIgnore]
        public bool AliquotaSpecified { get; set; }
        public decimal DescontoIncondicionado { get; set; }
        [XmlIgnore]
        public bool DescontoIncondicionadoSpecified { get; set; }
        public decimal DescontoCondicionado { get; set; }
        [XmlIgnore]
        public bool DescontoCondicionadoSpecified { get; set; }
    }

    public class tcComplementoServico
    {
        public tcComplementoDadosServico Servico { get; set; }
    }

    public class tcComplementoDadosServico
    {
        public tcComplementoValores Valores { get; set; }
        public int MunicipioIncidencia { get; set; }
        [XmlIgnore]
        public bool MunicipioIncidenciaSpecified { get; set; }
    }

    public class tcComplementoValores
    {
        public decimal AliquotaPis { get; set; }
        [XmlIgnore]
        public bool AliquotaPisSpecified { get; set; }
        public decimal AliquotaCofins { get; set; }
        [XmlIgnore]
        public bool AliquotaCofinsSpecified { get; set; }
        public string CSTPisCofins { get; set; }
    }

    public class tcDadosTomador
    {
        public tcIdentificacaoPessoaEmpresa IdentificacaoTomador { get; set; }
        public string RazaoSocial { get; set; }
        public tcEndereco Endereco { get; set; }
        public tcContato Contato { get; set; }
    }

    public class tcEndereco
    {
        public string Endereco { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public int CodigoMunicipio { get; set; }
        public string Uf { get; set; }
        public string Cep { get; set; }
    }

    public class tcContato
    {
        public string Telefone { get; set; }
        public string Email { get; set; }
    }

    public class tcIdentificacaoPessoaEmpresa
    {
        public tcCpfCnpj CpfCnpj { get; set; }
        public string InscricaoMunicipal { get; set; }
    }

    public class tcCpfCnpj
    {
        [XmlElement("Cnpj", typeof(string))]
        [XmlElement("Cpf", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnore]
        public ItemChoiceType ItemElementName { get; set; }
    }

    [XmlType(IncludeInSchema = false)]
    public enum ItemChoiceType
    {
        Cnpj,
        Cpf
    }

    public class BeltaroCancelarNfseEnvio
    {
        public CancelarNfseEnvio CancelarNfseEnvio { get; set; }
    }

    public class CancelarNfseEnvio
    {
        public tcPedidoCancelamento Pedido { get; set; }
    }

    public class tcPedidoCancelamento
    {
        public tcInfPedidoCancelamento InfPedidoCancelamento { get; set; }
    }

    public class tcInfPedidoCancelamento
    {
        [XmlAttribute]
        public string Id { get; set; }
        public tcIdentificacaoNfse IdentificacaoNfse { get; set; }
        public sbyte CodigoCancelamento { get; set; }
    }

    public class tcIdentificacaoNfse
    {
        public string Numero { get; set; }
        public tcCpfCnpj CpfCnpj { get; set; }
        public string InscricaoMunicipal { get; set; }
        public int CodigoMunicipio { get; set; }
    }

    public class tcCredenciais
    {
        public string Usuario { get; set; }
        public string Senha { get; set; }
    }
}
