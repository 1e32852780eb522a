IF OBJECT_ID(N'[CustomProduct]', N'U') IS NULL
BEGIN
    CREATE TABLE [CustomProduct] (
        [Product_Id] int NOT NULL,
        [Custom_Id] int NOT NULL,
        CONSTRAINT [PK_CustomProduct] PRIMARY KEY ([Product_Id], [Custom_Id]),
        CONSTRAINT [FK_CustomProduct_Custom_Custom_Id] FOREIGN KEY ([Custom_Id]) REFERENCES [Custom] ([Id]) ON DELETE CASCADE,
        CONSTRAINT [FK_CustomProduct_Product_Product_Id] FOREIGN KEY ([Product_Id]) REFERENCES [Product] ([Id]) ON DELETE CASCADE
    );
    CREATE INDEX [IX_CustomProduct_Custom_Id] ON [CustomProduct] ([Custom_Id]);
END
