CREATE TABLE IF NOT EXISTS "SuggestionProduct" (
    "ProductId" INTEGER NOT NULL,
    "SuggestionId" INTEGER NOT NULL,
    CONSTRAINT "PK_SuggestionProduct" PRIMARY KEY ("ProductId", "SuggestionId"),
    CONSTRAINT "FK_SuggestionProduct_Product_SuggestionId" FOREIGN KEY ("SuggestionId") REFERENCES "Product" ("Id") ON DELETE CASCADE
);
CREATE INDEX IF NOT EXISTS "IX_SuggestionProduct_SuggestionId" ON "SuggestionProduct" ("SuggestionId");
