CREATE TABLE IF NOT EXISTS BorneCustomValue (
    Id INTEGER PRIMARY KEY AUTO_INCREMENT,
    Name TEXT,
    Description TEXT,
    PriceExtra DECIMAL(18,2),
    CustomId INTEGER
);
