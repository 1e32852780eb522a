IF OBJECT_ID(N'[SuggestionProduct]', N'U') IS NULL
BEGIN
    CREATE TABLE [SuggestionProduct] (
        [ProductId] int NOT NULL,
        [SuggestionId] int NOT NULL,
        CONSTRAINT [PK_SuggestionProduct] PRIMARY KEY ([ProductId], [SuggestionId]),
        CONSTRAINT [FK_SuggestionProduct_Product_SuggestionId] FOREIGN KEY ([SuggestionId]) REFERENCES [Product] ([Id]) ON DELETE CASCADE
    );
    CREATE INDEX [IX_SuggestionProduct_SuggestionId] ON [SuggestionProduct] ([SuggestionId]);
END
