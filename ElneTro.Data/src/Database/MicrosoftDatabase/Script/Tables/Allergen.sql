IF OBJECT_ID(N'[Allergen]', N'U') IS NULL
BEGIN
    CREATE TABLE [Allergen] (
        [Id] int NOT NULL IDENTITY,
        [Name] nvarchar(max) NULL,
        [Color] nvarchar(max) NULL,
        CONSTRAINT [PK_Allergen] PRIMARY KEY ([Id])
    );
END
