IF OBJECT_ID(N'[Cart]', N'U') IS NULL
BEGIN
    CREATE TABLE [Cart] (
        [Id] int NOT NULL IDENTITY,
        [CreatedAt] datetime2 NOT NULL,
        [Reference] nvarchar(max) NULL,
        [PaymentType] nvarchar(max) NULL,
        [Amount] decimal(18,2) NOT NULL,
        [ConsumptionType] nvarchar(max) NULL,
        [State] int NOT NULL,
        [CartContent] text NULL,
        [PaymentInfo] nvarchar(max) NULL,
        CONSTRAINT [PK_Cart] PRIMARY KEY ([Id])
    );
END
