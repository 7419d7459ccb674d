/*
 * Delivery records kept in a static Tableau that Ajouter extends by one slot, copying every
 * existing reference before storing L last.
 */
namespace ListingClientSociété
{
    class Livraisons
    {
        public static Livraisons[] Tableau = new Livraisons[0];
        private string lDateLivraison;

        public static void Ajouter(Livraisons L)
        {
            Livraisons[] ListLivraisons = new Livraisons[Tableau.Length + 1];
            Tableau.CopyTo(ListLivraisons, 0);
            ListLivraisons[ListLivraisons.Length - 1] = L;
            Tableau = ListLivraisons;
        }

        public Livraisons()
        {

        }
    }
}
