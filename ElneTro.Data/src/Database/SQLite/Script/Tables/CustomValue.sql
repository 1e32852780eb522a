CREATE TABLE IF NOT EXISTS "CustomValue" (
    "Id" INTEGER NOT NULL CONSTRAINT "PK_CustomValue" PRIMARY KEY AUTOINCREMENT,
    "Name" TEXT NULL,
    "Description" TEXT NULL,
    "PriceExtra" TEXT NULL,
    "CustomId" INTEGER NOT NULL,
    CONSTRAINT "FK_CustomValue_Custom_CustomId" FOREIGN KEY ("CustomId") REFERENCES "Custom" ("Id") ON DELETE CASCADE
);
CREATE INDEX IF NOT EXISTS "IX_CustomValue_CustomId" ON "CustomValue" ("CustomId");
