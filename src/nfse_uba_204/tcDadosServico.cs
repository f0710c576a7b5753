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
	public partial class tcDadosServico {
		private tcValoresDeclaracaoServico valoresField;
		private sbyte issRetidoField;
		private sbyte responsavelRetencaoField;
		private tsItemListaServico itemListaServicoField;
		private int codigoCnaeField;
		private bool codigoCnaeSpecifiedField;
		private string codigoTributacaoMunicipioField;
		private string codigoNbsField;
		private string discriminacaoField;
		private int codigoMunicipioField;
		private string codigoPaisField;
		private sbyte exigibilidadeISSField;
		private int municipioIncidenciaField;
		private bool municipioIncidenciaSpecifiedField;
		private string numeroProcessoField;
		public tcValoresDeclaracaoServico Valores {
			get {
				return valoresField;
			}
			set {
				valoresField = value;
			}
		}

		public sbyte IssRetido {
			get {
				return issRetidoField;
			}
			set {
				issRetidoField = value;
			}
		}

		public sbyte ResponsavelRetencao {
			get {
				return responsavelRetencaoField;
			}
			set {
				responsavelRetencaoField = value;
			}
		}

		public tsItemListaServico ItemListaServico {
			get {
				return itemListaServicoField;
			}
			set {
				itemListaServicoField = value;
			}
		}

		public int CodigoCnae {
			get {
				return codigoCnaeField;
			}
			set {
				codigoCnaeField = value;
			}
		}

		[XmlIgnore]
		public bool CodigoCnaeSpecified {
			get {
				return codigoCnaeSpecifiedField;
			}
			set {
				codigoCnaeSpecifiedField = value;
			}
		}

		public string CodigoTributacaoMunicipio {
			get {
				return codigoTributacaoMunicipioField;
			}
			set {
				codigoTributacaoMunicipioField = value;
			}
		}

		public string CodigoNbs {
			get {
				return codigoNbsField;
			}
			set {
				codigoNbsField = value;
			}
		}

		public string Discriminacao {
			get {
				return discriminacaoField;
			}
			set {
				discriminacaoField = value;
			}
		}

		public int CodigoMunicipio {
			get {
				return codigoMunicipioField;
			}
			set {
				codigoMunicipioField = value;
			}
		}

		public string CodigoPais {
			get {
				return codigoPaisField;
			}
			set {
				codigoPaisField = value;
			}
		}

		public sbyte ExigibilidadeISS {
			get {
				return exigibilidadeISSField;
			}
			set {
				exigibilidadeISSField = value;
			}
		}

		public int MunicipioIncidencia {
			get {
				return municipioIncidenciaField;
			}
			set {
				municipioIncidenciaField = value;
			}
		}

		[XmlIgnore]
		public bool MunicipioIncidenciaSpecified {
			get {
				return municipioIncidenciaSpecifiedField;
			}
			set {
				municipioIncidenciaSpecifiedField = value;
			}
		}

		public string NumeroProcesso {
			get {
				return numeroProcessoField;
			}
			set {
				numeroProcessoField = value;
			}
		}
	}
}
