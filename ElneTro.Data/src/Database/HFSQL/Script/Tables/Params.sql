CREATE TABLE IF NOT EXISTS BorneParams (
    [Key] TEXT PRIMARY KEY,
    [Value] TEXT,
    Description TEXT
);
