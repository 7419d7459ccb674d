CREATE TABLE CLIENTS (
    NumeroClient INTEGER PRIMARY KEY,
    Nom TEXT,
    Prenom TEXT,
    Ville TEXT,
    Rue TEXT,
    Num INTEGER,
    CP INTEGER,
    Pays TEXT,
    Fixe TEXT,
    Mobile TEXT,
    Mail TEXT,
    Genre BOOLEAN,
    DateNaissance DATETIME,
    NTVA TEXT
);
