CREATE TABLE IF NOT EXISTS BorneMenuProduct (
    MenuId INTEGER,
    ProductId INTEGER,
    PriceExtra DECIMAL(18,2),
    DefaultQuantity INTEGER,
    MaxQuantity INTEGER,
    ExtraQuantity INTEGER,
    MinQuantity INTEGER,
    Position INTEGER,
    PRIMARY KEY (MenuId, ProductId)
);
