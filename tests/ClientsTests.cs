using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using AceOleDb;
using WpfListingClientSociete;
using Xunit;

namespace ListingClientSociete.Tests
{
    /// <summary>
    /// The client jobs through SingletonClients.ListeClients, as the windows call them, on a fresh
    /// database made from CLIENTS.sql for each test. One class, since the singleton and the
    /// stand-in's folder are shared.
    /// </summary>
    public class ClientsTests : IDisposable
    {
        private readonly string Dossier = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private int NombreListUpdated;

        public ClientsTests()
        {
            DbProviderFactories.RegisterFactory("System.Data.OLEDB", new AceOleDbFactory());
            Directory.CreateDirectory(Dossier);
            AceOleDbFactory.Dossier = Dossier;
            // SQLite creates the missing database file when it is first opened, and the script
            // builds the CLIENTS table in it.
            Executer(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "CLIENTS.sql")));
            SingletonClients.ListeClients.ListUpdated += Compter;
        }

        public void Dispose()
        {
            // The singleton outlives this test instance, so without unhooking, the counters of
            // earlier tests would keep being called.
            SingletonClients.ListeClients.ListUpdated -= Compter;
            Directory.Delete(Dossier, true);
        }

        private void Compter(object sender, Clients.UpdateEventArgs e)
        {
            NombreListUpdated++;
        }

        /// <summary>
        /// Only the file name counts here, so this always points at the file in the current test's
        /// folder; the connection is returned unopened.
        /// </summary>
        private static DbConnection Connexion()
        {
            DbConnection Connection = new AceOleDbFactory().CreateConnection();
            Connection.ConnectionString = "Data Source = BDDListingClientSociété.accdb";
            return Connection;
        }

        /// <summary>
        /// The values bind to the ? placeholders by position, in the order given; the using
        /// disposes the connection once the statement has run.
        /// </summary>
        private static void Executer(string Sql, params object[] Valeurs)
        {
            using DbConnection Connection = Connexion();
            Connection.Open();
            DbCommand Command = Connection.CreateCommand();
            Command.CommandText = Sql;
            foreach (object Valeur in Valeurs)
            {
                DbParameter Parameter = Command.CreateParameter();
                Parameter.Value = Valeur;
                Command.Parameters.Add(Parameter);
            }
            Command.ExecuteNonQuery();
        }

        private static void Inserer(string Nom, string Prenom)
        {
            // NumeroClient is left out, so the database assigns it; two inserts into the fresh
            // table are expected to get numbers 1 and 2.
            Executer("INSERT INTO CLIENTS (Nom,Prenom,Ville,Rue,Num,CP,Pays,Fixe,Mobile,Mail,Genre,DateNaissance,NTVA) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?);",
                Nom, Prenom, "Paris", "Rue de Rivoli", 12, 75001, "France", "0102030405", "0607080910", "client@exemple.fr", true, new DateTime(1990, 3, 15), "FR123");
        }

        /// <summary>
        /// Fill opens the closed connection itself and closes it afterwards, so each call sees the
        /// table as it stands at that moment.
        /// </summary>
        private static DataRowCollection Table()
        {
            DbDataAdapter DataAdapter = new AceOleDbFactory().CreateDataAdapter();
            DataAdapter.SelectCommand = Connexion().CreateCommand();
            DataAdapter.SelectCommand.CommandText = "SELECT * FROM CLIENTS ORDER BY NumeroClient;";
            DataTable Clients = new DataTable();
            DataAdapter.Fill(Clients);
            return Clients.Rows;
        }

        private static Client NouveauClient(string Num)
        {
            return new Client
            {
                Nom = "Martin", Prenom = "Paul", Ville = "Lyon", Rue = "Rue Neuve", Num = Num, CP = "69001", Pays = "France",
                Fixe = "0401020304", Mobile = "0611223344", Mail = "paul@exemple.fr", Genre = "True", DateNaissance = "1990-03-15", NTVA = "FR999"
            };
        }

        private static string[] Noms()
        {
            return Table().Cast<DataRow>().Select(Row => (string)Row["Nom"]).ToArray();
        }

        [Fact]
        public void ChargerClient_FillsTableauInTableOrderWithEveryFieldAndRaisesListUpdated()
        {
            Inserer("Martin", "Paul");
            Inserer("Durand", "Anne");

            SingletonClients.ListeClients.ChargerClient();

            Client[] Tableau = SingletonClients.ListeClients.Tableau;
            Assert.Equal(new[] { "Martin Paul", "Durand Anne" }, Tableau.Select(C => C.NomComplet));
            Assert.Equal(new[] { 1, 2 }, Tableau.Select(C => C.NumClient));
            Client D = Tableau[1];
            // D is the second row, Durand. DateNaissance is expected in DateTime.ToString form, so
            // the expected text follows the culture of the machine running the test.
            Assert.Equal(new[] { "Paris", "Rue de Rivoli", "12", "75001", "France", "0102030405", "0607080910", "client@exemple.fr", "True", new DateTime(1990, 3, 15).ToString(), "FR123" },
                new[] { D.Ville, D.Rue, D.Num, D.CP, D.Pays, D.Fixe, D.Mobile, D.Mail, D.Genre, D.DateNaissance, D.NTVA });
            // Checked as more than zero, so the number of events per load is not pinned down.
            Assert.True(NombreListUpdated > 0);
        }

        [Fact]
        public void AjouterClientBDD_WritesTheClientAndReloadsItWithItsNumeroClient()
        {
            Client C = NouveauClient("12");

            // As Formulaire saves a new client.
            SingletonClients.ListeClients.AjouterClientTableau(C);
            SingletonClients.ListeClients.AjouterClientBDD(C);

            // AjouterClientTableau alone must write nothing, since exactly one row is expected
            // after both calls.
            DataRow Row = Assert.Single(Table().Cast<DataRow>());
            // Skip(1) drops NumeroClient. The strings "12" and "69001" are expected back as Int64
            // values, "True" as a bool and the date as a DateTime.
            Assert.Equal(new object[] { "Martin", "Paul", "Lyon", "Rue Neuve", 12L, 69001L, "France", "0401020304", "0611223344", "paul@exemple.fr", true, new DateTime(1990, 3, 15), "FR999" },
                Row.ItemArray.Skip(1));
            // Only one client is expected, carrying the number the database gave it, so the copy
            // added by AjouterClientTableau must have been replaced by a reload rather than kept.
            Client Recharge = Assert.Single(SingletonClients.ListeClients.Tableau);
            Assert.Equal(Convert.ToInt32(Row["NumeroClient"]), Recharge.NumClient);
            Assert.Equal("Martin Paul", Recharge.NomComplet);
        }

        [Fact]
        public void ModifierClientBDD_ChangesTheChosenClientOnly()
        {
            Inserer("Martin", "Paul");
            Inserer("Durand", "Anne");
            Inserer("Petit", "Luc");
            SingletonClients.ListeClients.ChargerClient();
            // The rows are snapshotted so that the edit can be checked field by field against the
            // whole table.
            object[][] Avant = Table().Cast<DataRow>().Select(Row => Row.ItemArray).ToArray();

            // As Formulaire edits the client chosen in the list, then saves it.
            Client C = SingletonClients.ListeClients.Tableau[1];
            C.Nom = "Moreau";
            C.Ville = "Lyon";
            SingletonClients.ListeClients.ModifierClientBDD(C.NumClient, C);

            // Indexes 1 and 3 are Nom and Ville, since column 0 is NumeroClient and the rest
            // follow the INSERT order.
            Avant[1][1] = "Moreau";
            Avant[1][3] = "Lyon";
            // Comparing every row proves that the other clients and the other fields of this one
            // are unchanged.
            Assert.Equal(Avant, Table().Cast<DataRow>().Select(Row => Row.ItemArray));
            Assert.Equal("Moreau Anne", SingletonClients.ListeClients.Tableau[1].NomComplet);
        }

        [Fact]
        public void SupprimerClient_RemovesThatClientOnly()
        {
            Inserer("Martin", "Paul");
            Inserer("Durand", "Anne");
            Inserer("Petit", "Luc");
            SingletonClients.ListeClients.ChargerClient();

            SingletonClients.ListeClients.SupprimerClient(SingletonClients.ListeClients.Tableau[1].NumClient);

            Assert.Equal(new[] { "Martin", "Petit" }, Noms());
            // Tableau is expected to be reloaded without the deleted client, with no ChargerClient
            // call in between.
            Assert.Equal(new[] { "Martin Paul", "Petit Luc" }, SingletonClients.ListeClients.Tableau.Select(C => C.NomComplet));
        }

        [Fact]
        public void AjouterClientBDD_NumNotInteger_ThrowsFormatExceptionAndWritesNothing()
        {
            Inserer("Durand", "Anne");

            // "12b" cannot be parsed as an integer, and the table must still hold only the seeded
            // row afterwards.
            Assert.Throws<FormatException>(() => SingletonClients.ListeClients.AjouterClientBDD(NouveauClient("12b")));

            Assert.Equal(new[] { "Durand" }, Noms());
        }

        [Fact]
        public void SupprimerClient_UnknownNumber_DeletesNothingAndStillRaisesListUpdated()
        {
            Inserer("Martin", "Paul");
            Inserer("Durand", "Anne");

            // 99 matches no row in this two-row table.
            SingletonClients.ListeClients.SupprimerClient(99);

            Assert.Equal(new[] { "Martin", "Durand" }, Noms());
            // ChargerClient is never called in this test, so these two clients must come from the
            // reload done by SupprimerClient itself.
            Assert.Equal(2, SingletonClients.ListeClients.Tableau.Length);
            Assert.True(NombreListUpdated > 0);
        }

        [Fact]
        public void ChargerClient_EmptyTable_LeavesTableauEmptyAndRaisesNothing()
        {
            // Tableau is filled beforehand, so that an empty result proves ChargerClient reset it.
            SingletonClients.ListeClients.Tableau = new[] { NouveauClient("12") };

            SingletonClients.ListeClients.ChargerClient();

            Assert.Empty(SingletonClients.ListeClients.Tableau);
            Assert.Equal(0, NombreListUpdated);
        }
    }
}
