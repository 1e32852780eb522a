CREATE TABLE IF NOT EXISTS "Menu" (
    "Id" INTEGER NOT NULL CONSTRAINT "PK_Menu" PRIMARY KEY AUTOINCREMENT,
    "Title" TEXT NULL,
    "Position" INTEGER NOT NULL,
    "MaxQuantity" INTEGER NULL,
    "MinQuantity" INTEGER NULL,
    "ExtraQuantity" INTEGER NULL,
    "ExcludeFromComposition" INTEGER NULL,
    "JsonCondition" TEXT NULL,
    "Filter" INTEGER NULL,
    "ProductId" INTEGER NOT NULL,
    CONSTRAINT "FK_Menu_Product_ProductId" FOREIGN KEY ("ProductId") REFERENCES "Product" ("Id") ON DELETE CASCADE
);
CREATE INDEX IF NOT EXISTS "IX_Menu_ProductId" ON "Menu" ("ProductId");
