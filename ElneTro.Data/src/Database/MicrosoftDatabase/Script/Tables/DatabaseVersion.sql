IF OBJECT_ID(N'[DatabaseVersion]', N'U') IS NULL
BEGIN
    CREATE TABLE [DatabaseVersion] (
        [Id] int NOT NULL IDENTITY,
        [Version] nvarchar(max) NULL,
        [UpdatedAt] datetime2 NOT NULL,
        [IsNew] bit NULL,
        CONSTRAINT [PK_DatabaseVersion] PRIMARY KEY ([Id])
    );
END
