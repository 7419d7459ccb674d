/*
 * Article records with a static registry: Tableau starts empty, and Ajouter appends one article
 * per call by replacing the array each time.
 */
namespace ListingClientSociété
{
    class Articles
    {
        private string aNumeroArticle;
        public static Articles[] Tableau = new Articles[0];
        private string aDesignation;
        private string aPrixUnitaire;
        private string aStock;
        private string aFabricant;
        private string aPaysOrigine;
        private string aDescription;

        public static void Ajouter(Articles A)
        {
            // Each call allocates one more slot and copies everything, so adding n articles copies
            // about n(n-1)/2 references in total.
            Articles[] ListArticles = new Articles[Tableau.Length + 1];
            Tableau.CopyTo(ListArticles, 0);
            ListArticles[ListArticles.Length - 1] = A;
            Tableau = ListArticles;
        }

        public Articles()
        {

        }

    }
}
