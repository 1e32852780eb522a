CREATE TABLE IF NOT EXISTS "LinkedProduct" (
    "ProductId" INTEGER NOT NULL,
    "LinkedId" INTEGER NOT NULL,
    "Required" INTEGER NULL,
    CONSTRAINT "PK_LinkedProduct" PRIMARY KEY ("ProductId", "LinkedId"),
    CONSTRAINT "FK_LinkedProduct_Product_LinkedId" FOREIGN KEY ("LinkedId") REFERENCES "Product" ("Id") ON DELETE CASCADE
);
CREATE INDEX IF NOT EXISTS "IX_LinkedProduct_LinkedId" ON "LinkedProduct" ("LinkedId");
