// Stand-in for the integrador NFS-e's own nfsetipos: the answers that the plug-in builds
// for the integrador, with the members that the plug-in sets.
namespace nfsetipos
{
    /// <summary>
    /// Item members are typed object, and EnviarLoteRpsResposta, CancelarNfseResposta and tcInfNfse
    /// have no members here.
    /// </summary>
    public class EnviarLoteRpsResposta
    {
    }

    public class ConsultarLoteRpsResposta
    {
        public sbyte Situacao { get; set; }
        public object Item { get; set; }
    }

    public class ConsultarLoteRpsRespostaListaNfse
    {
        public tcCompNfse[] CompNfse { get; set; }
    }

    public class ConsultarNfseRpsResposta
    {
        public object Item { get; set; }
    }

    public class ConsultarNfseFaixaResposta
    {
        public object Item { get; set; }
    }

    public class ConsultarNfseFaixaRespostaListaNfse
    {
        public tcCompNfse[] CompNfse { get; set; }
    }

    public class CancelarNfseResposta
    {
    }

    public class ListaMensagemRetorno
    {
        public tcMensagemRetorno[] MensagemRetorno { get; set; }
    }

    public class tcMensagemRetorno
    {
        public string Codigo { get; set; }
        public string Mensagem { get; set; }
        public string Correcao { get; set; }
    }

    public class tcCompNfse
    {
        public tcNfse Nfse { get; set; }
    }

    public class tcNfse
    {
        public string versao { get; set; }
        public tcInfNfse InfNfse { get; set; }
    }

    public class tcInfNfse
    {
    }
}
