CREATE TABLE IF NOT EXISTS "Category" (
    "Id" INTEGER NOT NULL CONSTRAINT "PK_Category" PRIMARY KEY AUTOINCREMENT,
    "Name" TEXT NULL,
    "State" INTEGER NOT NULL,
    "Reference" TEXT NULL,
    "Position" INTEGER NULL,
    "CreatedAt" TEXT NOT NULL,
    "UpdatedAt" TEXT NOT NULL,
    "HourStart" TEXT NULL,
    "HourEnd" TEXT NULL,
    "CategoryParentId" INTEGER NULL,
    CONSTRAINT "FK_Category_Category_CategoryParentId" FOREIGN KEY ("CategoryParentId") REFERENCES "Category" ("Id")
);
CREATE INDEX IF NOT EXISTS "IX_Category_CategoryParentId" ON "Category" ("CategoryParentId");
