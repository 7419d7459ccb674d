/*
 * Customer form with two modes: the parameterless constructor prepares a blank Client to add, and
 * the index constructor edits the Client already held at that position in the shared Tableau. In
 * both modes the grid's DataContext is C, and the save button requires both names before sending C
 * to SingletonClients.ListeClients.
 */
namespace WpfListingClientSociete
{
    /// <summary>
    /// Logique d'interaction pour Formulaire.xaml
    /// </summary>
    public partial class Formulaire : System.Windows.Window
    {
        private bool pModeAjout;
        private int pIndexClient;
        /// <summary>
        /// In edit mode this becomes the very object stored in Tableau, so changes made through the
        /// form reach that shared instance before saving.
        /// </summary>
        Client C = new Client();

        public Formulaire()
        {
            pModeAjout = true;
            InitializeComponent();
            grdAjout.DataContext = C;


        }

        /// <summary>
        /// aIndexClient is a position in Tableau, not a NumeroClient. It is used only to pick the
        /// Client to edit.
        /// </summary>
        public Formulaire(int aIndexClient)
        {
            pModeAjout = false;
            pIndexClient = aIndexClient;
            InitializeComponent();
            // A negative index keeps the blank Client while the form stays in edit mode.
            if (pIndexClient >= 0)
            {
                C = WpfListingClientSociete.SingletonClients.ListeClients.Tableau[pIndexClient];
                
            }
            grdAjout.DataContext = C;

        }


        private void btnEnregistrer_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The both-empty case is tested first so one message covers it; each later branch
            // reports a single missing name.
            if (txtPrenom.Text == "" && txtNom.Text == "")
            {
                System.Windows.MessageBox.Show("Veuillez entrer votre Nom et votre Prénom");
            }
            else if (txtNom.Text == "")
            {
                System.Windows.MessageBox.Show("Veuillez entrer votre Nom");
            }
            else if (txtPrenom.Text == "")
            {
                System.Windows.MessageBox.Show("Veuillez entrer votre Prénom");
            }
            else
            {
                if (pModeAjout == true)
                {
                    
                    // Appended in memory first; AjouterClientBDD then rebuilds Tableau from the
                    // database, replacing this entry.
                    SingletonClients.ListeClients.AjouterClientTableau(C);
                    SingletonClients.ListeClients.AjouterClientBDD(C);
                    System.Windows.MessageBox.Show("Enregistré(e)");
                }
                else
                {
                    // NumClient came from the loaded row, so it selects which database row the
                    // UPDATE changes.
                    SingletonClients.ListeClients.ModifierClientBDD(C.NumClient, C);
                    System.Windows.MessageBox.Show("Modifié(e)");
                }
                Close();
            }
        }

        private void radioButtonM_Checked(object sender, System.Windows.RoutedEventArgs e)
        {

        }
    }

}
