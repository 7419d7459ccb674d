/*
 * Plain customer data holder whose properties read and write private fields with no checks, so any
 * string, null included, is accepted. Every value is a string except the integer NumClient, which
 * is why Clients converts Num, CP, Genre and DateNaissance when writing to the database. ToString
 * returns NomComplet, so list displays show a name instead of the type name.
 */
namespace WpfListingClientSociete
{
    class Client
    {
        private string cNom;
        private string cPrenom;
        private string cVille;
        private string cRue;
        private string cNum;
        private string cCP;
        private string cPays;
        private string cDateNaissance;
        private string cGenre;
        private string cFixe;
        private string cMobile;
        private string cMail;
        private string cNTVA;
        private int cNumClient;

        public string Nom
        {
            get { return cNom; }
            set { cNom = value; }
        }

        public string Prenom
        {
            get { return cPrenom; }
            set { cPrenom = value; }
        }

        /// <summary>
        /// Recomputed on every read: Nom "Dupont" and Prenom "Anne" give "Dupont Anne"; a null part
        /// becomes empty, so with both null only the space remains.
        /// </summary>
        public string NomComplet
        {
            get { return cNom + " " + cPrenom; }
        }

        public string Ville
        {
            get { return cVille; }
            set { cVille = value; }
        }

        public string Rue
        {
            get { return cRue; }
            set { cRue = value; }
        }

        public string Num
        {
            get { return cNum; }
            set { cNum = value; }
        }

        public string CP
        {
            get { return cCP; }
            set { cCP = value; }
        }
        public string Pays
        {
            get { return cPays; }
            set { cPays = value; }
        }

        public string DateNaissance
        {
            get { return cDateNaissance; }
            set { cDateNaissance = value; }
        }

        public string Genre
        {
            get { return cGenre; }
            set { cGenre = value; }
        }

        public string Fixe
        {
            get { return cFixe; }
            set { cFixe = value; }
        }

        public string Mobile
        {
            get { return cMobile; }
            set { cMobile = value; }
        }

        public string Mail
        {
            get { return cMail; }
            set { cMail = value; }
        }

        public string NTVA
        {
            get { return cNTVA; }
            set { cNTVA = value; }
        }

        /// <summary>
        /// Set from column 0 when rows are loaded; a Client created by the add form keeps the
        /// default 0.
        /// </summary>
        public int NumClient
        {
            get { return cNumClient; }
            set { cNumClient = value; }
        }

        public Client()
        {

        }

        /// <summary>
        /// List boxes use this text for each item when no display template applies.
        /// </summary>
        public override string ToString()
        {
            return NomComplet;
        }

    }
}
