IF OBJECT_ID(N'[Custom]', N'U') IS NULL
BEGIN
    CREATE TABLE [Custom] (
        [Id] int NOT NULL IDENTITY,
        [Name] nvarchar(max) NULL,
        [Type] int NOT NULL,
        [State] int NOT NULL,
        [Required] bit NOT NULL,
        CONSTRAINT [PK_Custom] PRIMARY KEY ([Id])
    );
END
