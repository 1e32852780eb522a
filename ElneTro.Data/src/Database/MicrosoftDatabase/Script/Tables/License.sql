IF OBJECT_ID(N'[License]', N'U') IS NULL
BEGIN
    CREATE TABLE [License] (
        [Reference] nvarchar(450) NOT NULL,
        [State] int NOT NULL,
        [DateStart] datetime2 NOT NULL,
        [DateEnd] datetime2 NOT NULL,
        [SecureKey] nvarchar(max) NULL,
        [DateLastConnection] datetime2 NOT NULL,
        [ActivationFail] int NULL,
        CONSTRAINT [PK_License] PRIMARY KEY ([Reference])
    );
END
