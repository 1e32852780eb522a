IF OBJECT_ID(N'[Lang]', N'U') IS NULL
BEGIN
    CREATE TABLE [Lang] (
        [Id] int NOT NULL IDENTITY,
        [ISO] nvarchar(max) NULL,
        [EntityType] int NOT NULL,
        [EntityId] int NOT NULL,
        [Name] nvarchar(max) NULL,
        [Value] nvarchar(max) NULL,
        CONSTRAINT [PK_Lang] PRIMARY KEY ([Id])
    );
END
