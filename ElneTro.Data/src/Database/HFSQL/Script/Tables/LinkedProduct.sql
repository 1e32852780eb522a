CREATE TABLE IF NOT EXISTS BorneLinkedProduct (
    ProductId INTEGER,
    LinkedId INTEGER,
    Required INTEGER,
    PRIMARY KEY (ProductId, LinkedId)
);
