/*
 * Delivery-service records that share one static Tableau; Ajouter appends by building a new array
 * one element longer and swapping it in.
 */
namespace ListingClientSociété
{
    class ServicedeLivraisons
    {
        public static ServicedeLivraisons[] Tableau = new ServicedeLivraisons[0];
        
        private string sNumeroTelephone;
        private string sNomLivreur;
        private string sNumeroFournisseur;
        private string sAdresseLivraison;
        private string sNumeroLivraison;

        public static void Ajouter(ServicedeLivraisons S)
        {
            ServicedeLivraisons[] ListServicedeLivraisons = new ServicedeLivraisons[Tableau.Length + 1];
            Tableau.CopyTo(ListServicedeLivraisons, 0);
            // The new element always goes in the last slot, so Tableau keeps insertion order; a
            // null S is stored as it is.
            ListServicedeLivraisons[ListServicedeLivraisons.Length - 1] = S;
            Tableau = ListServicedeLivraisons;
        }

        public ServicedeLivraisons()
        {

        }
    }
}
