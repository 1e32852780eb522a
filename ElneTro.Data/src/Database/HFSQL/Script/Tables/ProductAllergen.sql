CREATE TABLE IF NOT EXISTS BorneProductAllergen (
    Product_Id INTEGER,
    Allergen_Id INTEGER,
    PRIMARY KEY (Product_Id, Allergen_Id)
);
