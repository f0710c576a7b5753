namespace proxy_uba_204_hom
{
    /// <summary>
    /// Cliente do serviço SOAP NfseWS de Ubá (homologação)
    /// </summary>
    public class NfseWSService : proxy_uba_204.NfseWSService
    {
        public NfseWSService() : base("http://homologacaouba.versatecnologia.com.br/webservice/nfse.wsdl")
        {
        }
    }
}
