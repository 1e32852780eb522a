CREATE TABLE IF NOT EXISTS BorneMenu (
    Id INTEGER PRIMARY KEY AUTO_INCREMENT,
    Title TEXT,
    Position INTEGER,
    MaxQuantity INTEGER,
    MinQuantity INTEGER,
    ExtraQuantity INTEGER,
    ExcludeFromComposition BOOLEAN,
    JsonCondition TEXT,
    Filter INTEGER,
    ProductId INTEGER
);
