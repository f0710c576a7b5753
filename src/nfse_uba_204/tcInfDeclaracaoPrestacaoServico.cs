using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel;

namespace nfse_bratevia_uba_204 {
	[Serializable]
	[GeneratedCode("xsd", "4.8.3928.0")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://nfe.uba.mg.gov.br/webservices/2.04/nfse_v204.xsd")]
	public partial class tcInfDeclaracaoPrestacaoServico {
		private tcInfRps rpsField;
		private DateTime competenciaField;
		private tcDadosServico servicoField;
		private tcIdentificacaoPessoaEmpresa prestadorField;
		private tcDadosTomador tomadorServicoField;
		private tcDadosIntermediario intermediarioField;
		private sbyte regimeEspecialTributacaoField;
		private bool regimeEspecialTributacaoSpecifiedField;
		private sbyte optanteSimplesNacionalField;
		private sbyte incentivoFiscalField;
		public tcInfRps Rps {
			get {
				return rpsField;
			}
			set {
				rpsField = value;
			}
		}

		[XmlElement(DataType = "date")]
		public DateTime Competencia {
			get {
				return competenciaField;
			}
			set {
				competenciaField = value;
			}
		}

		public tcDadosServico Servico {
			get {
				return servicoField;
			}
			set {
				servicoField = value;
			}
		}

		public tcIdentificacaoPessoaEmpresa Prestador {
			get {
				return prestadorField;
			}
			set {
				prestadorField = value;
			}
		}

		public tcDadosTomador TomadorServico {
			get {
				return tomadorServicoField;
			}
			set {
				tomadorServicoField = value;
			}
		}

		public tcDadosIntermediario Intermediario {
			get {
				return intermediarioField;
			}
			set {
				intermediarioField = value;
			}
		}

		public sbyte RegimeEspecialTributacao {
			get {
				return regimeEspecialTributacaoField;
			}
			set {
				regimeEspecialTributacaoField = value;
			}
		}

		[XmlIgnore]
		public bool RegimeEspecialTributacaoSpecified {
			get {
				return regimeEspecialTributacaoSpecifiedField;
			}
			set {
				regimeEspecialTributacaoSpecifiedField = value;
			}
		}

		public sbyte OptanteSimplesNacional {
			get {
				return optanteSimplesNacionalField;
			}
			set {
				optanteSimplesNacionalField = value;
			}
		}

		public sbyte IncentivoFiscal {
			get {
				return incentivoFiscalField;
			}
			set {
				incentivoFiscalField = value;
			}
		}
	}
}
