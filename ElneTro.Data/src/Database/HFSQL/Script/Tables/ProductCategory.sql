CREATE TABLE IF NOT EXISTS BorneProductCategory (
    CategoryId INTEGER,
    ProductId INTEGER,
    Position INTEGER,
    PRIMARY KEY (ProductId, CategoryId)
);
