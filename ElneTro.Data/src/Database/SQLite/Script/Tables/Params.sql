CREATE TABLE IF NOT EXISTS "Params" (
    "Key" TEXT NOT NULL CONSTRAINT "PK_Params" PRIMARY KEY,
    "Value" TEXT NULL,
    "Description" TEXT NULL
);
