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
	public partial class tcValoresDeclaracaoServico {
		private decimal valorServicosField;
		private decimal valorDeducoesField;
		private bool valorDeducoesSpecifiedField;
		private decimal valorPisField;
		private bool valorPisSpecifiedField;
		private decimal valorCofinsField;
		private bool valorCofinsSpecifiedField;
		private decimal valorInssField;
		private bool valorInssSpecifiedField;
		private decimal valorIrField;
		private bool valorIrSpecifiedField;
		private decimal valorCsllField;
		private bool valorCsllSpecifiedField;
		private decimal outrasRetencoesField;
		private bool outrasRetencoesSpecifiedField;
		private decimal valorIssField;
		private bool valorIssSpecifiedField;
		private decimal aliquotaField;
		private bool aliquotaSpecifiedField;
		private decimal descontoIncondicionadoField;
		private bool descontoIncondicionadoSpecifiedField;
		private decimal descontoCondicionadoField;
		private bool descontoCondicionadoSpecifiedField;
		private tsCst cstField;
		private bool cstSpecifiedField;
		private decimal vBCPisCofinsField;
		private bool vBCPisCofinsSpecifiedField;
		private decimal pAliqPisField;
		private bool pAliqPisSpecifiedField;
		private decimal pAliqCofinsField;
		private bool pAliqCofinsSpecifiedField;
		private sbyte tpRetPisCofinsField;
		private bool tpRetPisCofinsSpecifiedField;
		public decimal ValorServicos {
			get {
				return valorServicosField;
			}
			set {
				valorServicosField = value;
			}
		}

		public decimal ValorDeducoes {
			get {
				return valorDeducoesField;
			}
			set {
				valorDeducoesField = value;
			}
		}

		[XmlIgnore]
		public bool ValorDeducoesSpecified {
			get {
				return valorDeducoesSpecifiedField;
			}
			set {
				valorDeducoesSpecifiedField = value;
			}
		}

		public decimal ValorPis {
			get {
				return valorPisField;
			}
			set {
				valorPisField = value;
			}
		}

		[XmlIgnore]
		public bool ValorPisSpecified {
			get {
				return valorPisSpecifiedField;
			}
			set {
				valorPisSpecifiedField = value;
			}
		}

		public decimal ValorCofins {
			get {
				return valorCofinsField;
			}
			set {
				valorCofinsField = value;
			}
		}

		[XmlIgnore]
		public bool ValorCofinsSpecified {
			get {
				return valorCofinsSpecifiedField;
			}
			set {
				valorCofinsSpecifiedField = value;
			}
		}

		public decimal ValorInss {
			get {
				return valorInssField;
			}
			set {
				valorInssField = value;
			}
		}

		[XmlIgnore]
		public bool ValorInssSpecified {
			get {
				return valorInssSpecifiedField;
			}
			set {
				valorInssSpecifiedField = value;
			}
		}

		public decimal ValorIr {
			get {
				return valorIrField;
			}
			set {
				valorIrField = value;
			}
		}

		[XmlIgnore]
		public bool ValorIrSpecified {
			get {
				return valorIrSpecifiedField;
			}
			set {
				valorIrSpecifiedField = value;
			}
		}

		public decimal ValorCsll {
			get {
				return valorCsllField;
			}
			set {
				valorCsllField = value;
			}
		}

		[XmlIgnore]
		public bool ValorCsllSpecified {
			get {
				return valorCsllSpecifiedField;
			}
			set {
				valorCsllSpecifiedField = value;
			}
		}

		public decimal OutrasRetencoes {
			get {
				return outrasRetencoesField;
			}
			set {
				outrasRetencoesField = value;
			}
		}

		[XmlIgnore]
		public bool OutrasRetencoesSpecified {
			get {
				return outrasRetencoesSpecifiedField;
			}
			set {
				outrasRetencoesSpecifiedField = value;
			}
		}

		public decimal ValorIss {
			get {
				return valorIssField;
			}
			set {
				valorIssField = value;
			}
		}

		[XmlIgnore]
		public bool ValorIssSpecified {
			get {
				return valorIssSpecifiedField;
			}
			set {
				valorIssSpecifiedField = value;
			}
		}

		public decimal Aliquota {
			get {
				return aliquotaField;
			}
			set {
				aliquotaField = value;
			}
		}

		[XmlIgnore]
		public bool AliquotaSpecified {
			get {
				return aliquotaSpecifiedField;
			}
			set {
				aliquotaSpecifiedField = value;
			}
		}

		public decimal DescontoIncondicionado {
			get {
				return descontoIncondicionadoField;
			}
			set {
				descontoIncondicionadoField = value;
			}
		}

		[XmlIgnore]
		public bool DescontoIncondicionadoSpecified {
			get {
				return descontoIncondicionadoSpecifiedField;
			}
			set {
				descontoIncondicionadoSpecifiedField = value;
			}
		}

		public decimal DescontoCondicionado {
			get {
				return descontoCondicionadoField;
			}
			set {
				descontoCondicionadoField = value;
			}
		}

		[XmlIgnore]
		public bool DescontoCondicionadoSpecified {
			get {
				return descontoCondicionadoSpecifiedField;
			}
			set {
				descontoCondicionadoSpecifiedField = value;
			}
		}

		public tsCst Cst {
			get {
				return cstField;
			}
			set {
				cstField = value;
			}
		}

		[XmlIgnore]
		public bool CstSpecified {
			get {
				return cstSpecifiedField;
			}
			set {
				cstSpecifiedField = value;
			}
		}

		public decimal vBCPisCofins {
			get {
				return vBCPisCofinsField;
			}
			set {
				vBCPisCofinsField = value;
			}
		}

		[XmlIgnore]
		public bool vBCPisCofinsSpecified {
			get {
				return vBCPisCofinsSpecifiedField;
			}
			set {
				vBCPisCofinsSpecifiedField = value;
			}
		}

		public decimal pAliqPis {
			get {
				return pAliqPisField;
			}
			set {
				pAliqPisField = value;
			}
		}

		[XmlIgnore]
		public bool pAliqPisSpecified {
			get {
				return pAliqPisSpecifiedField;
			}
			set {
				pAliqPisSpecifiedField = value;
			}
		}

		public decimal pAliqCofins {
			get {
				return pAliqCofinsField;
			}
			set {
				pAliqCofinsField = value;
			}
		}

		[XmlIgnore]
		public bool pAliqCofinsSpecified {
			get {
				return pAliqCofinsSpecifiedField;
			}
			set {
				pAliqCofinsSpecifiedField = value;
			}
		}

		public sbyte tpRetPisCofins {
			get {
				return tpRetPisCofinsField;
			}
			set {
				tpRetPisCofinsField = value;
			}
		}

		[XmlIgnore]
		public bool tpRetPisCofinsSpecified {
			get {
				return tpRetPisCofinsSpecifiedField;
			}
			set {
				tpRetPisCofinsSpecifiedField = value;
			}
		}
	}
}
