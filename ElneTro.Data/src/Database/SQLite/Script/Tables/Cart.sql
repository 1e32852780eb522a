CREATE TABLE IF NOT EXISTS "Cart" (
    "Id" INTEGER NOT NULL CONSTRAINT "PK_Cart" PRIMARY KEY AUTOINCREMENT,
    "CreatedAt" TEXT NOT NULL,
    "Reference" TEXT NULL,
    "PaymentType" TEXT NULL,
    "Amount" TEXT NOT NULL,
    "ConsumptionType" TEXT NULL,
    "State" INTEGER NOT NULL,
    "CartContent" text NULL,
    "PaymentInfo" TEXT NULL
);
