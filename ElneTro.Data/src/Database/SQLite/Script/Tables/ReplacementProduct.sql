CREATE TABLE IF NOT EXISTS "ReplacementProduct" (
    "ProductId" INTEGER NOT NULL,
    "ReplacementId" INTEGER NOT NULL,
    CONSTRAINT "PK_ReplacementProduct" PRIMARY KEY ("ProductId", "ReplacementId"),
    CONSTRAINT "FK_ReplacementProduct_Product_ReplacementId" FOREIGN KEY ("ReplacementId") REFERENCES "Product" ("Id") ON DELETE CASCADE
);
CREATE INDEX IF NOT EXISTS "IX_ReplacementProduct_ReplacementId" ON "ReplacementProduct" ("ReplacementId");
