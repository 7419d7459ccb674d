/*
 * Keeps the array of Client objects shown by the windows in step with the CLIENTS table of a
 * database file opened through an OLE DB provider factory. Each database method builds its own
 * connection and data adapter, fills a DataSet from CLIENTS, then adds, edits or marks rows and
 * lets DataAdapter.Update send the matching INSERT, UPDATE or DELETE. After that it rebuilds
 * Tableau through ChargerClient, which maps columns to Client properties by position. Changes are
 * announced through ListUpdated with the name of the method that made them, and MainWindow rebinds
 * its list box on each notification.
 */
using System.Data.Common;
using System.Data;

namespace WpfListingClientSociete
{
    class Clients
    {
        /// <summary>
        /// Signature that ListUpdated subscribers must match; sender is the Clients object whose
        /// list changed.
        /// </summary>
        public delegate void UpdateHandler(object sender, UpdateEventArgs e);

        /// <summary>
        /// Carries only the name of the method that raised the notification; the constructor sets
        /// it once and it is read-only afterwards.
        /// </summary>
        public class UpdateEventArgs : System.EventArgs
        {

            private string cMethodeSource = "";
            public UpdateEventArgs(string aMethodeSource)
            {
                cMethodeSource = aMethodeSource;
            }

            public string MethodeSource
            {
                get { return cMethodeSource; }
            }

        }
        /// <summary>
        /// Public, and replaced as a whole on every append or reload, so callers must read it again
        /// after a change instead of keeping the old array.
        /// </summary>
        public Client[] Tableau = new Client[0];

        /// <summary>
        /// Backing store for ListUpdated; it is null while nobody is subscribed, which is why every
        /// raise is preceded by a null check.
        /// </summary>
        private UpdateHandler cUpdateHandler;

        public Clients()
        {
        }

        /// <summary>
        /// Appends C in memory only, without touching the database, and then notifies subscribers.
        /// </summary>
        public void AjouterClientTableau(Client C)
        {

            // Copy-and-replace: the array grows by one, existing references keep their positions
            // and C goes last, so indexes shown in the list box stay aligned with Tableau.
            Client[] ListeClient = new Client[Tableau.Length + 1];
            this.Tableau.CopyTo(ListeClient, 0);
            ListeClient[ListeClient.Length - 1] = C;
            this.Tableau = ListeClient;

            // Through the singleton, loading 3 rows raises 6 notifications: one here and one in
            // the ChargerClient loop for each row.
            if (cUpdateHandler != null)
            {
                this.cUpdateHandler(this, new UpdateEventArgs("AjouterClientTableau"));
            }
        }

        /// <summary>
        /// Inserts C as a new CLIENTS row and then reloads the whole list from the database, so
        /// Tableau ends up holding fresh copies that include their client numbers.
        /// </summary>
        public void AjouterClientBDD(Client C)
        {
            // The adapter opens and closes the connection itself during Fill and Update, so no
            // explicit Open is needed.
            DbProviderFactory Factory = DbProviderFactories.GetFactory("System.Data.OLEDB");
            DbConnection Connection = Factory.CreateConnection();
            Connection.ConnectionString = "Provider = MICROSOFT.ACE.OLEDB.12.0;Data Source = C:\\Users\\Utilisateur\\Pictures\\WpfListingClientSociete\\BDDListingClientSociété.accdb ;";
            DbDataAdapter DataAdapter = Factory.CreateDataAdapter();
            DataAdapter.SelectCommand = Connection.CreateCommand();
            // Reading every row gives the DataTable the CLIENTS schema, so NewRow below gets typed
            // columns in table order.
            DataAdapter.SelectCommand.CommandText  = "SELECT * FROM CLIENTS;";
            DataSet DSet = new DataSet();

            DataAdapter.Fill(DSet, "Clients");

            // Column 0 is left unset here and is not in the INSERT column list; ChargerClient
            // later reads it back as NumClient.
            DataRow newRow = DSet.Tables[0].NewRow();

            // Ordinals 1 to 13 must follow the CLIENTS column order, which ChargerClient also
            // reads by position; reordering the table breaks both methods.
            newRow[1] = C.Nom;
            newRow[2] = C.Prenom;
            newRow[3] = C.Ville;
            newRow[4] = C.Rue;
            // Num and CP are stored as integers: "12" becomes 12, while text such as "12B" throws
            // FormatException before anything is written.
            newRow[5] = System.Convert.ToInt32(C.Num);
            newRow[6] = System.Convert.ToInt32(C.CP);
            newRow[7] = C.Pays;
            newRow[8] = C.Fixe;
            newRow[9] = C.Mobile;
            newRow[10] = C.Mail;
            // Genre must read "True" or "False" in any casing, which is the form ChargerClient
            // produces from a boolean column; any other text throws FormatException.
            newRow[11] = System.Convert.ToBoolean(C.Genre); //bool
            // Parsed with the current culture, which matches the string ChargerClient built from
            // the stored date.
            newRow[12] = System.Convert.ToDateTime(C.DateNaissance);
            newRow[13] = C.NTVA;
            // Adding the row marks it Added while the filled rows stay Unchanged, so Update below
            // issues exactly one INSERT.
            DSet.Tables[0].Rows.Add(newRow);

            DataAdapter.InsertCommand = Connection.CreateCommand();
            // OLE DB binds parameters by position, not by the @ names, so the order of the
            // Parameters.Add calls below must match this column list.
            DataAdapter.InsertCommand.CommandText = "INSERT INTO CLIENTS (Nom,Prenom,Ville,Rue,Num,CP,Pays,Fixe,Mobile,Mail,Genre,DateNaissance,NTVA) VALUES (@NOM,@Prenom,@Ville,@Rue,@Num,@CP,@Pays,@Fixe,@Mobile,@Mail,@Genre,@DateNaissance,@NTVA);";

            DbParameter parameterClientName = DataAdapter.InsertCommand.CreateParameter();
            // SourceColumn makes Update take each parameter's value from the Added row's column of
            // that name when the command is sent.
            parameterClientName.SourceColumn = "Nom";
            parameterClientName.ParameterName = "Nom";
            DataAdapter.InsertCommand.Parameters.Add(parameterClientName);

            DbParameter parameterClientSurName = DataAdapter.InsertCommand.CreateParameter();
            parameterClientSurName.SourceColumn = "Prenom";
            parameterClientSurName.ParameterName = "Prenom";
            DataAdapter.InsertCommand.Parameters.Add(parameterClientSurName);

            DbParameter parameterClientCity = DataAdapter.InsertCommand.CreateParameter();
            parameterClientCity.SourceColumn = "Ville";
            parameterClientCity.ParameterName = "Ville";
            DataAdapter.InsertCommand.Parameters.Add(parameterClientCity);

            DbParameter parameterClientStreet = DataAdapter.InsertCommand.CreateParameter();
            parameterClientStreet.SourceColumn = "Rue";
            parameterClientStreet.ParameterName = "Rue";
            DataAdapter.InsertCommand.Parameters.Add(parameterClientStreet);

            DbParameter parameterClientNum = DataAdapter.InsertCommand.CreateParameter();
            parameterClientNum.SourceColumn = "Num";
            parameterClientNum.ParameterName = "Num";
            DataAdapter.InsertCommand.Parameters.Add(parameterClientNum);

            DbParameter parameterClientCP = DataAdapter.InsertCommand.CreateParameter();
            parameterClientCP.SourceColumn = "CP";
            parameterClientCP.ParameterName = "CP";
            DataAdapter.InsertCommand.Parameters.Add(parameterClientCP);

            DbParameter parameterClientPays = DataAdapter.InsertCommand.CreateParameter();
            parameterClientPays.SourceColumn = "Pays";
            parameterClientPays.ParameterName = "Pays";
            DataAdapter.InsertCommand.Parameters.Add(parameterClientPays);

            DbParameter parameterClientFixe = DataAdapter.InsertCommand.CreateParameter();
            parameterClientFixe.SourceColumn = "Fixe";
            parameterClientFixe.ParameterName = "Fixe";
            DataAdapter.InsertCommand.Parameters.Add(parameterClientFixe);

            DbParameter parameterClientMobile = DataAdapter.InsertCommand.CreateParameter();
            parameterClientMobile.SourceColumn = "Mobile";
            parameterClientMobile.ParameterName = "Mobile";
            DataAdapter.InsertCommand.Parameters.Add(parameterClientMobile);

            DbParameter parameterClientMail = DataAdapter.InsertCommand.CreateParameter();
            parameterClientMail.SourceColumn = "Mail";
            parameterClientMail.ParameterName = "Mail";
            DataAdapter.InsertCommand.Parameters.Add(parameterClientMail);

            DbParameter parameterClientGenre = DataAdapter.InsertCommand.CreateParameter();
            parameterClientGenre.SourceColumn = "Genre";
            parameterClientGenre.ParameterName = "Genre";
            DataAdapter.InsertCommand.Parameters.Add(parameterClientGenre);

            DbParameter parameterClientDateNaissance = DataAdapter.InsertCommand.CreateParameter();
            parameterClientDateNaissance.SourceColumn = "DateNaissance";
            parameterClientDateNaissance.ParameterName = "DateNaissance";
            DataAdapter.InsertCommand.Parameters.Add(parameterClientDateNaissance);

            DbParameter parameterClientNTVA = DataAdapter.InsertCommand.CreateParameter();
            parameterClientNTVA.SourceColumn = "NTVA";
            parameterClientNTVA.ParameterName = "NTVA";
            DataAdapter.InsertCommand.Parameters.Add(parameterClientNTVA);

            // Runs InsertCommand once for each Added row, here only the new one; an exception here
            // skips the reload and the notification below.
            DataAdapter.Update(DSet.Tables[0]);

            // The list is rebuilt from the database so it matches the stored rows, replacing
            // anything appended earlier with AjouterClientTableau.
            Tableau = new Client[0];
            this.ChargerClient();
            if (cUpdateHandler != null)
            {
                this.cUpdateHandler(this, new UpdateEventArgs("AjouterClientBBD"));
            }
        }

        /// <summary>
        /// Writes C's values over the CLIENTS row whose NumeroClient equals aNumClient, then
        /// reloads the list and notifies subscribers.
        /// </summary>
        public void ModifierClientBDD(int aNumClient, Client C)
        {
            DbProviderFactory Factory = DbProviderFactories.GetFactory("System.Data.OLEDB");
            DbConnection Connection = Factory.CreateConnection();
            Connection.ConnectionString = "Provider = MICROSOFT.ACE.OLEDB.12.0;Data Source = C:\\Users\\Utilisateur\\Pictures\\WpfListingClientSociete\\BDDListingClientSociété.accdb ;";
            DbDataAdapter DataAdapter = Factory.CreateDataAdapter();
            DataAdapter.SelectCommand = Connection.CreateCommand();
            DataAdapter.SelectCommand.CommandText = "SELECT * FROM CLIENTS";
            DataSet DSet = new DataSet();

            DataAdapter.Fill(DSet, "Clients");

            // The first row serves only to carry C's values: overwriting it marks it Modified, so
            // Update runs the UPDATE once, and the fixed NumeroClient parameter, not this row's
            // own key, picks the database row that changes. An empty table makes Rows[0] throw
            // IndexOutOfRangeException.
            DataRow newRow = DSet.Tables[0].Rows[0];

            newRow[1] = C.Nom;
            newRow[2] = C.Prenom;
            newRow[3] = C.Ville;
            newRow[4] = C.Rue;
            newRow[5] = C.Num;
            newRow[6] = C.CP;
            newRow[7] = C.Pays;
            newRow[8] = C.Fixe;
            newRow[9] = C.Mobile;
            newRow[10] = C.Mail;
            newRow[11] = C.Genre;
            newRow[12] = C.DateNaissance;
            newRow[13] = C.NTVA;

            DataAdapter.UpdateCommand = Connection.CreateCommand();
            // The 13 SourceColumn parameters come first and NumeroClient comes last, matching the
            // positional order of the SET list and the WHERE clause.
            DataAdapter.UpdateCommand.CommandText = "UPDATE Clients SET Nom = @NOM, Prenom = @Prenom, Ville = @Ville, Rue = @Rue, Num = @Num, CP = @CP,Pays = @Pays, Fixe = @Fixe, Mobile = @Mobile, Mail = @Mail, Genre = @Genre, DateNaissance = @DateNaissance, NTVA = @NTVA WHERE NumeroClient = @NumeroClient;";

            DbParameter parameterClientName2 = DataAdapter.UpdateCommand.CreateParameter();
            parameterClientName2.SourceColumn = "Nom";
            parameterClientName2.ParameterName = "Nom";
            DataAdapter.UpdateCommand.Parameters.Add(parameterClientName2);

            DbParameter parameterClientSurName2 = DataAdapter.UpdateCommand.CreateParameter();
            parameterClientSurName2.SourceColumn = "Prenom";
            parameterClientSurName2.ParameterName = "Prenom";
            DataAdapter.UpdateCommand.Parameters.Add(parameterClientSurName2);

            DbParameter parameterClientCity2 = DataAdapter.UpdateCommand.CreateParameter();
            parameterClientCity2.SourceColumn = "Ville";
            parameterClientCity2.ParameterName = "Ville";
            DataAdapter.UpdateCommand.Parameters.Add(parameterClientCity2);

            DbParameter parameterClientStreet2 = DataAdapter.UpdateCommand.CreateParameter();
            parameterClientStreet2.SourceColumn = "Rue";
            parameterClientStreet2.ParameterName = "Rue";
            DataAdapter.UpdateCommand.Parameters.Add(parameterClientStreet2);

            DbParameter parameterClientNum2 = DataAdapter.UpdateCommand.CreateParameter();
            parameterClientNum2.SourceColumn = "Num";
            parameterClientNum2.ParameterName = "Num";
            DataAdapter.UpdateCommand.Parameters.Add(parameterClientNum2);

            DbParameter parameterClientCP2 = DataAdapter.UpdateCommand.CreateParameter();
            parameterClientCP2.SourceColumn = "CP";
            parameterClientCP2.ParameterName = "CP";
            DataAdapter.UpdateCommand.Parameters.Add(parameterClientCP2);

            DbParameter parameterClientPays2 = DataAdapter.UpdateCommand.CreateParameter();
            parameterClientPays2.SourceColumn = "Pays";
            parameterClientPays2.ParameterName = "Pays";
            DataAdapter.UpdateCommand.Parameters.Add(parameterClientPays2);

            DbParameter parameterClientFixe2 = DataAdapter.UpdateCommand.CreateParameter();
            parameterClientFixe2.SourceColumn = "Fixe";
            parameterClientFixe2.ParameterName = "Fixe";
            DataAdapter.UpdateCommand.Parameters.Add(parameterClientFixe2);

            DbParameter parameterClientMobile2 = DataAdapter.UpdateCommand.CreateParameter();
            parameterClientMobile2.SourceColumn = "Mobile";
            parameterClientMobile2.ParameterName = "Mobile";
            DataAdapter.UpdateCommand.Parameters.Add(parameterClientMobile2);

            DbParameter parameterClientMail2 = DataAdapter.UpdateCommand.CreateParameter();
            parameterClientMail2.SourceColumn = "Mail";
            parameterClientMail2.ParameterName = "Mail";
            DataAdapter.UpdateCommand.Parameters.Add(parameterClientMail2);

            DbParameter parameterClientGenre2 = DataAdapter.UpdateCommand.CreateParameter();
            parameterClientGenre2.SourceColumn = "Genre";
            parameterClientGenre2.ParameterName = "Genre";
            DataAdapter.UpdateCommand.Parameters.Add(parameterClientGenre2);

            DbParameter parameterClientDateNaissance2 = DataAdapter.UpdateCommand.CreateParameter();
            parameterClientDateNaissance2.SourceColumn = "DateNaissance";
            parameterClientDateNaissance2.ParameterName = "DateNaissance";
            DataAdapter.UpdateCommand.Parameters.Add(parameterClientDateNaissance2);

            DbParameter parameterClientNTVA2 = DataAdapter.UpdateCommand.CreateParameter();
            parameterClientNTVA2.SourceColumn = "NTVA";
            parameterClientNTVA2.ParameterName = "NTVA";
            DataAdapter.UpdateCommand.Parameters.Add(parameterClientNTVA2);

            // This parameter has no SourceColumn, so its value stays aNumClient for every row
            // Update sends.
            DbParameter parameterClientId2 = DataAdapter.UpdateCommand.CreateParameter();
            parameterClientId2.ParameterName = "NumeroClient";
            parameterClientId2.Value = aNumClient;
            DataAdapter.UpdateCommand.Parameters.Add(parameterClientId2);

            DataAdapter.Update(DSet.Tables[0]);

            // As after an insert, the list is rebuilt, so the Client objects the form edited are
            // replaced by new ones holding the stored values.
            Tableau = new Client[0];
            this.ChargerClient();

            if (cUpdateHandler != null)
            {
                this.cUpdateHandler(this, new UpdateEventArgs("ModifierClientBBD"));
            }
        }
        /// <summary>
        /// Rebuilds the in-memory list from every CLIENTS row, mapping columns to Client properties
        /// by position.
        /// </summary>
        public void ChargerClient()
        {
            DbProviderFactory Factory = DbProviderFactories.GetFactory("System.Data.OLEDB");
            DbConnection Connection = Factory.CreateConnection();
            Connection.ConnectionString = "Provider = MICROSOFT.ACE.OLEDB.12.0;Data Source = C:\\Users\\Utilisateur\\Pictures\\WpfListingClientSociete\\BDDListingClientSociété.accdb ;";
            DbDataAdapter DataAdapter = Factory.CreateDataAdapter();
            DataAdapter.SelectCommand = Connection.CreateCommand();
            DataAdapter.SelectCommand.CommandText = "SELECT * FROM CLIENTS;";
            DataSet DSet = new DataSet();

            DataAdapter.Fill(DSet, "Clients");

            // Emptied before the loop so that reloading through the singleton does not duplicate
            // entries.
            Tableau = new Client[0];

            foreach (DataRow row in DSet.Tables[0].Rows)
            {
                Client C = new Client();
                // Column 0 holds the client number, which updates and deletes later use as the
                // key.
                C.NumClient = System.Convert.ToInt32(row[0]);
                // ToString turns DBNull into an empty string, a boolean Genre into "True" or
                // "False" and a date into current-culture text, which are the forms
                // AjouterClientBDD converts back.
                C.Nom = row[1].ToString();
                C.Prenom = row[2].ToString();
                C.Ville = row[3].ToString();
                C.Rue = row[4].ToString();
                C.Num = row[5].ToString();
                C.CP = row[6].ToString();
                C.Pays = row[7].ToString();
                C.Fixe = row[8].ToString();
                C.Mobile = row[9].ToString();
                C.Mail = row[10].ToString();
                C.Genre = row[11].ToString();
                C.DateNaissance = row[12].ToString();
                C.NTVA = row[13].ToString();

                // Appends to SingletonClients.ListeClients rather than to this object; the two are
                // the same whenever the method runs on the singleton, as the windows call it.
                SingletonClients.ListeClients.AjouterClientTableau(C);
                // Raised inside the loop, so subscribers hear once per row and not at all when
                // CLIENTS is empty.
                if (cUpdateHandler != null)
                {
                    this.cUpdateHandler(this, new UpdateEventArgs("ChargerClient"));
                }
            }

        }

        /// <summary>
        /// Deletes the CLIENTS rows whose NumeroClient equals aNumClient, then reloads the list and
        /// notifies subscribers.
        /// </summary>
        public void SupprimerClient(int aNumClient)
        {
            DbProviderFactory Factory = DbProviderFactories.GetFactory("System.Data.OLEDB");
            DbConnection Connection = Factory.CreateConnection();
            Connection.ConnectionString = "Provider = MICROSOFT.ACE.OLEDB.12.0;Data Source = C:\\Users\\Utilisateur\\Pictures\\WpfListingClientSociete\\BDDListingClientSociété.accdb ;";
            DbDataAdapter DataAdapter = Factory.CreateDataAdapter();
            DataAdapter.SelectCommand = Connection.CreateCommand();
            // The ? placeholder is bound by position to the single parameter added below, so only
            // matching rows are loaded; with no match the table stays empty and Update does
            // nothing.
            DataAdapter.SelectCommand.CommandText = "SELECT * FROM CLIENTS WHERE NumeroClient=?;";

            DbParameter parameterSelectId = DataAdapter.SelectCommand.CreateParameter();
            parameterSelectId.ParameterName = "NumeroClient";
            parameterSelectId.Value = aNumClient;
            DataAdapter.SelectCommand.Parameters.Add(parameterSelectId);

            DataSet DSet = new DataSet();

            DataAdapter.Fill(DSet, "Clients");


            foreach (DataRow row in DSet.Tables[0].Rows)
            {
                // On filled rows, Delete only marks them Deleted and keeps them in Rows, so
                // calling it inside this foreach does not change the collection being enumerated.
                row.Delete();
            }

            DataAdapter.DeleteCommand = Connection.CreateCommand();
            DataAdapter.DeleteCommand.CommandText = "DELETE FROM CLIENTS WHERE NumeroClient=? ;";

            DbParameter parameterId = DataAdapter.DeleteCommand.CreateParameter();

            // The key is read from each deleted row's NumeroClient column, so one DELETE is sent
            // for each marked row.
            parameterId.SourceColumn = "NumeroClient";

            DataAdapter.DeleteCommand.Parameters.Add(parameterId);

            DataAdapter.Update(DSet.Tables[0]);
            // ChargerClient empties and refills Tableau itself, so no reset is needed before
            // calling it.
            this.ChargerClient();

            if (cUpdateHandler != null)
            {
                this.cUpdateHandler(this, new UpdateEventArgs("SupprimerClient"));
            }
        }

        /// <summary>
        /// The custom accessors keep subscribers in cUpdateHandler; removing the last one sets it
        /// back to null, which every raise site checks.
        /// </summary>
        public event UpdateHandler ListUpdated
        {
            add { cUpdateHandler = (UpdateHandler)System.Delegate.Combine(cUpdateHandler, value); }
            remove { cUpdateHandler = (UpdateHandler)System.Delegate.Remove(cUpdateHandler, value); }
        }
    }
}
