IF OBJECT_ID(N'[Category]', N'U') IS NULL
BEGIN
    CREATE TABLE [Category] (
        [Id] int NOT NULL IDENTITY,
        [Name] nvarchar(max) NULL,
        [State] int NOT NULL,
        [Reference] nvarchar(max) NULL,
        [Position] int NULL,
        [CreatedAt] datetime2 NOT NULL,
        [UpdatedAt] datetime2 NOT NULL,
        [HourStart] datetime2 NULL,
        [HourEnd] datetime2 NULL,
        [CategoryParentId] int NULL,
        CONSTRAINT [PK_Category] PRIMARY KEY ([Id]),
        CONSTRAINT [FK_Category_Category_CategoryParentId] FOREIGN KEY ([CategoryParentId]) REFERENCES [Category] ([Id])
    );
    CREATE INDEX [IX_Category_CategoryParentId] ON [Category] ([CategoryParentId]);
END
