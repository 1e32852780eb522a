CREATE TABLE IF NOT EXISTS "CustomProduct" (
    "Product_Id" INTEGER NOT NULL,
    "Custom_Id" INTEGER NOT NULL,
    CONSTRAINT "PK_CustomProduct" PRIMARY KEY ("Custom_Id", "Product_Id"),
    CONSTRAINT "FK_CustomProduct_Custom_Custom_Id" FOREIGN KEY ("Custom_Id") REFERENCES "Custom" ("Id") ON DELETE CASCADE,
    CONSTRAINT "FK_CustomProduct_Product_Product_Id" FOREIGN KEY ("Product_Id") REFERENCES "Product" ("Id") ON DELETE CASCADE
);
CREATE INDEX IF NOT EXISTS "IX_CustomProduct_Product_Id" ON "CustomProduct" ("Product_Id");
