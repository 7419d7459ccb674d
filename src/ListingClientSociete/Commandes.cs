/*
 * Order records with a shared static Tableau, which Ajouter grows one element at a time by copying
 * into a new array and swapping it in.
 */
namespace ListingClientSociété
{
    class Commandes
    {
        public static Commandes[] Tableau = new Commandes[0];
        private string cPrixTotal;
        private string cNumeroCommande;
        private string cDateCommande;
        private string cModePaiement;
        private string cTypeLivraison;
        
        public static void Ajouter(Commandes C)
        {
            Commandes[] ListCommandes = new Commandes[Tableau.Length + 1];
            Tableau.CopyTo(ListCommandes, 0);
            ListCommandes[ListCommandes.Length - 1] = C;
            // Because the static field is reassigned, code that kept the previous array still sees
            // the old length.
            Tableau = ListCommandes;
        }

        public Commandes()
        {

        }
    }
}
