IF OBJECT_ID(N'[Params]', N'U') IS NULL
BEGIN
    CREATE TABLE [Params] (
        [Key] nvarchar(450) NOT NULL,
        [Value] nvarchar(max) NULL,
        [Description] nvarchar(max) NULL,
        CONSTRAINT [PK_Params] PRIMARY KEY ([Key])
    );
END
