CREATE TABLE IF NOT EXISTS "ProductAllergen" (
    "Product_Id" INTEGER NOT NULL,
    "Allergen_Id" INTEGER NOT NULL,
    CONSTRAINT "PK_ProductAllergen" PRIMARY KEY ("Product_Id", "Allergen_Id"),
    CONSTRAINT "FK_ProductAllergen_Allergen_Allergen_Id" FOREIGN KEY ("Allergen_Id") REFERENCES "Allergen" ("Id") ON DELETE CASCADE,
    CONSTRAINT "FK_ProductAllergen_Product_Product_Id" FOREIGN KEY ("Product_Id") REFERENCES "Product" ("Id") ON DELETE CASCADE
);
CREATE INDEX IF NOT EXISTS "IX_ProductAllergen_Allergen_Id" ON "ProductAllergen" ("Allergen_Id");
