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
	public partial class tcIdentificacaoRps {
		private string numeroField;
		private string serieField;
		private sbyte tipoField;

		[XmlElement(DataType = "nonNegativeInteger")]
		public string Numero {
			get {
				return numeroField;
			}
			set {
				numeroField = value;
			}
		}

		public string Serie {
			get {
				return serieField;
			}
			set {
				serieField = value;
			}
		}

		public sbyte Tipo {
			get {
				return tipoField;
			}
			set {
				tipoField = value;
			}
		}
	}
}
