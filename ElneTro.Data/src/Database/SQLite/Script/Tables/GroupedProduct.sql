CREATE TABLE IF NOT EXISTS "GroupedProduct" (
    "ProductId" INTEGER NOT NULL,
    "GroupedProductId" INTEGER NOT NULL,
    CONSTRAINT "PK_GroupedProduct" PRIMARY KEY ("ProductId", "GroupedProductId"),
    CONSTRAINT "FK_GroupedProduct_Product_GroupedProductId" FOREIGN KEY ("GroupedProductId") REFERENCES "Product" ("Id") ON DELETE CASCADE
);
CREATE INDEX IF NOT EXISTS "IX_GroupedProduct_GroupedProductId" ON "GroupedProduct" ("GroupedProductId");
