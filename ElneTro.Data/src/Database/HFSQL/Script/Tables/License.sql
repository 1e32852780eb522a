CREATE TABLE IF NOT EXISTS BorneLicense (
    Reference TEXT PRIMARY KEY,
    State INTEGER,
    DateStart DATETIME,
    DateEnd DATETIME,
    SecureKey TEXT,
    DateLastConnection DATETIME,
    ActivationFail INTEGER
);
