IF OBJECT_ID(N'[LinkedProduct]', N'U') IS NULL
BEGIN
    CREATE TABLE [LinkedProduct] (
        [ProductId] int NOT NULL,
        [LinkedId] int NOT NULL,
        [Required] int NULL,
        CONSTRAINT [PK_LinkedProduct] PRIMARY KEY ([ProductId], [LinkedId]),
        CONSTRAINT [FK_LinkedProduct_Product_LinkedId] FOREIGN KEY ([LinkedId]) REFERENCES [Product] ([Id]) ON DELETE CASCADE
    );
    CREATE INDEX [IX_LinkedProduct_LinkedId] ON [LinkedProduct] ([LinkedId]);
END
