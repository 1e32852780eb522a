IF OBJECT_ID(N'[GroupedProduct]', N'U') IS NULL
BEGIN
    CREATE TABLE [GroupedProduct] (
        [ProductId] int NOT NULL,
        [GroupedProductId] int NOT NULL,
        CONSTRAINT [PK_GroupedProduct] PRIMARY KEY ([ProductId], [GroupedProductId]),
        CONSTRAINT [FK_GroupedProduct_Product_GroupedProductId] FOREIGN KEY ([GroupedProductId]) REFERENCES [Product] ([Id]) ON DELETE CASCADE
    );
    CREATE INDEX [IX_GroupedProduct_GroupedProductId] ON [GroupedProduct] ([GroupedProductId]);
END
