IF OBJECT_ID(N'[MenuProduct]', N'U') IS NULL
BEGIN
    CREATE TABLE [MenuProduct] (
        [MenuId] int NOT NULL,
        [ProductId] int NOT NULL,
        [PriceExtra] decimal(18,2) NOT NULL,
        [DefaultQuantity] int NULL,
        [MaxQuantity] int NULL,
        [ExtraQuantity] int NULL,
        [MinQuantity] int NULL,
        [Position] int NULL,
        CONSTRAINT [PK_MenuProduct] PRIMARY KEY ([MenuId], [ProductId]),
        CONSTRAINT [FK_MenuProduct_Menu_MenuId] FOREIGN KEY ([MenuId]) REFERENCES [Menu] ([Id]) ON DELETE CASCADE,
        CONSTRAINT [FK_MenuProduct_Product_ProductId] FOREIGN KEY ([ProductId]) REFERENCES [Product] ([Id])
    );
    CREATE INDEX [IX_MenuProduct_ProductId] ON [MenuProduct] ([ProductId]);
END
