IF OBJECT_ID(N'[Menu]', N'U') IS NULL
BEGIN
    CREATE TABLE [Menu] (
        [Id] int NOT NULL IDENTITY,
        [Title] nvarchar(max) NULL,
        [Position] int NOT NULL,
        [MaxQuantity] int NULL,
        [MinQuantity] int NULL,
        [ExtraQuantity] int NULL,
        [ExcludeFromComposition] bit NULL,
        [JsonCondition] nvarchar(max) NULL,
        [Filter] int NULL,
        [ProductId] int NOT NULL,
        CONSTRAINT [PK_Menu] PRIMARY KEY ([Id]),
        CONSTRAINT [FK_Menu_Product_ProductId] FOREIGN KEY ([ProductId]) REFERENCES [Product] ([Id]) ON DELETE CASCADE
    );
    CREATE INDEX [IX_Menu_ProductId] ON [Menu] ([ProductId]);
END
