/*
 * Main window listing customers: it subscribes to ListUpdated, loads the list from the database
 * and rebinds its list box to Tableau on every notification. Its add, edit and delete buttons open
 * the form or call the shared Clients object.
 */
namespace WpfListingClientSociete
{
    /// <summary>
    /// Logique d'interaction pour MainWindow.xaml
    /// </summary>
    public partial class MainWindow : System.Windows.Window
    {
        public MainWindow()
        {
            InitializeComponent();
            // Subscribing before ChargerClient lets the notifications from the first load fill the
            // list box.
            SingletonClients.ListeClients.ListUpdated += new Clients.UpdateHandler(ListeClients_ListUpdated);
            SingletonClients.ListeClients.ChargerClient();
        }

        void ListeClients_ListUpdated(object sender, Clients.UpdateEventArgs e)
        {
            // Clearing first forces a rebind even when the same array reference is assigned again.
            lbClients.ItemsSource = null;
            lbClients.ItemsSource = SingletonClients.ListeClients.Tableau;

        }

        private void btnAjouter_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Formulaire f = new Formulaire();
            f.Show();
        }

        private void btnQuitter_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Close();
        }

        private void btnSupprimer_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // With nothing selected the cast yields null, and the index check below sends control
            // to the message instead.
            Client C = (Client)lbClients.SelectedItem;
            if (lbClients.SelectedIndex >= 0)
            {
                SingletonClients.ListeClients.SupprimerClient(C.NumClient);
                
            }
            else
            {
                System.Windows.MessageBox.Show("Veuillez sélectionner une personne à supprimer");
            }

        }

        private void btnModifier_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (lbClients.SelectedIndex >= 0)
            {
                // The index also serves as a Tableau position, which holds because the list box's
                // ItemsSource is Tableau itself.
                Formulaire f = new Formulaire(lbClients.SelectedIndex);
                f.Show();
            }
            else
            {
                System.Windows.MessageBox.Show("Veuillez sélectionner une personne à modifier");
            }
        }
    }

}
