CREATE TABLE IF NOT EXISTS "License" (
    "Reference" TEXT NOT NULL CONSTRAINT "PK_License" PRIMARY KEY,
    "State" INTEGER NOT NULL,
    "DateStart" TEXT NOT NULL,
    "DateEnd" TEXT NOT NULL,
    "SecureKey" TEXT NULL,
    "DateLastConnection" TEXT NOT NULL,
    "ActivationFail" INTEGER NULL
);
