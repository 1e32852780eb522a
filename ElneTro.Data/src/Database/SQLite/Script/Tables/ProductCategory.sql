CREATE TABLE IF NOT EXISTS "ProductCategory" (
    "CategoryId" INTEGER NOT NULL,
    "ProductId" INTEGER NOT NULL,
    "Position" INTEGER NULL,
    CONSTRAINT "PK_ProductCategory" PRIMARY KEY ("ProductId", "CategoryId"),
    CONSTRAINT "FK_ProductCategory_Category_CategoryId" FOREIGN KEY ("CategoryId") REFERENCES "Category" ("Id") ON DELETE CASCADE,
    CONSTRAINT "FK_ProductCategory_Product_ProductId" FOREIGN KEY ("ProductId") REFERENCES "Product" ("Id") ON DELETE CASCADE
);
CREATE INDEX IF NOT EXISTS "IX_ProductCategory_CategoryId" ON "ProductCategory" ("CategoryId");
