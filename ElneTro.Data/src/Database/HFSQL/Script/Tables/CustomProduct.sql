CREATE TABLE IF NOT EXISTS BorneCustomProduct (
    Product_Id INTEGER,
    Custom_Id INTEGER,
    PRIMARY KEY (Custom_Id, Product_Id)
);
