IF OBJECT_ID(N'[DatabaseHistory]', N'U') IS NULL
BEGIN
    CREATE TABLE [DatabaseHistory] (
        [Id] int NOT NULL IDENTITY,
        [UpdatedAt] datetime2 NOT NULL,
        CONSTRAINT [PK_DatabaseHistory] PRIMARY KEY ([Id])
    );
END
