IF OBJECT_ID(N'[ReplacementProduct]', N'U') IS NULL
BEGIN
    CREATE TABLE [ReplacementProduct] (
        [ProductId] int NOT NULL,
        [ReplacementId] int NOT NULL,
        CONSTRAINT [PK_ReplacementProduct] PRIMARY KEY ([ProductId], [ReplacementId]),
        CONSTRAINT [FK_ReplacementProduct_Product_ReplacementId] FOREIGN KEY ([ReplacementId]) REFERENCES [Product] ([Id]) ON DELETE CASCADE
    );
    CREATE INDEX [IX_ReplacementProduct_ReplacementId] ON [ReplacementProduct] ([ReplacementId]);
END
