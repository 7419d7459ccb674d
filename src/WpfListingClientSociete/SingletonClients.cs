/*
 * Holds the one Clients instance shared by both windows and ChargerClient.
 */
namespace WpfListingClientSociete
{
    class SingletonClients
    {
        public static Clients ListeClients = new Clients();
    }
}
