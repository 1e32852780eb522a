CREATE TABLE IF NOT EXISTS BorneGroupedProduct (
    ProductId INTEGER,
    GroupedProductId INTEGER,
    PRIMARY KEY (ProductId, GroupedProductId)
);
