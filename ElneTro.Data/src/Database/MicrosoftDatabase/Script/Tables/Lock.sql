IF OBJECT_ID(N'[Lock]', N'U') IS NULL
BEGIN
    CREATE TABLE [Lock] (
        [Id] int NOT NULL IDENTITY,
        [CreatedAt] datetime2 NOT NULL,
        [Key] nvarchar(max) NULL,
        [Value] nvarchar(max) NULL,
        [LifeTime] float NOT NULL,
        CONSTRAINT [PK_Lock] PRIMARY KEY ([Id])
    );
END
