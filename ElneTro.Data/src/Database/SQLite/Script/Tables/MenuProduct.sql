CREATE TABLE IF NOT EXISTS "MenuProduct" (
    "MenuId" INTEGER NOT NULL,
    "ProductId" INTEGER NOT NULL,
    "PriceExtra" TEXT NOT NULL,
    "DefaultQuantity" INTEGER NULL,
    "MaxQuantity" INTEGER NULL,
    "ExtraQuantity" INTEGER NULL,
    "MinQuantity" INTEGER NULL,
    "Position" INTEGER NULL,
    CONSTRAINT "PK_MenuProduct" PRIMARY KEY ("MenuId", "ProductId"),
    CONSTRAINT "FK_MenuProduct_Menu_MenuId" FOREIGN KEY ("MenuId") REFERENCES "Menu" ("Id") ON DELETE CASCADE,
    CONSTRAINT "FK_MenuProduct_Product_ProductId" FOREIGN KEY ("ProductId") REFERENCES "Product" ("Id") ON DELETE CASCADE
);
CREATE INDEX IF NOT EXISTS "IX_MenuProduct_ProductId" ON "MenuProduct" ("ProductId");
