IF OBJECT_ID(N'[CustomValue]', N'U') IS NULL
BEGIN
    CREATE TABLE [CustomValue] (
        [Id] int NOT NULL IDENTITY,
        [Name] nvarchar(max) NULL,
        [Description] nvarchar(max) NULL,
        [PriceExtra] decimal(18,2) NULL,
        [CustomId] int NOT NULL,
        CONSTRAINT [PK_CustomValue] PRIMARY KEY ([Id]),
        CONSTRAINT [FK_CustomValue_Custom_CustomId] FOREIGN KEY ([CustomId]) REFERENCES [Custom] ([Id]) ON DELETE CASCADE
    );
    CREATE INDEX [IX_CustomValue_CustomId] ON [CustomValue] ([CustomId]);
END
