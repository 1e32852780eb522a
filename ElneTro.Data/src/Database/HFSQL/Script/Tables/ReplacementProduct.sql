CREATE TABLE IF NOT EXISTS BorneReplacementProduct (
    ProductId INTEGER,
    ReplacementId INTEGER,
    PRIMARY KEY (ProductId, ReplacementId)
);
