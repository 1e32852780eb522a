CREATE TABLE IF NOT EXISTS BorneCart (
    Id INTEGER PRIMARY KEY AUTO_INCREMENT,
    CreatedAt DATETIME,
    Reference TEXT,
    PaymentType TEXT,
    Amount DECIMAL(18,2),
    ConsumptionType TEXT,
    State INTEGER,
    CartContent TEXT,
    PaymentInfo TEXT
);
