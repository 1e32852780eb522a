CREATE TABLE IF NOT EXISTS BorneCategory (
    Id INTEGER PRIMARY KEY AUTO_INCREMENT,
    Name TEXT,
    State INTEGER,
    Reference TEXT,
    Position INTEGER,
    CreatedAt DATETIME,
    UpdatedAt DATETIME,
    HourStart DATETIME,
    HourEnd DATETIME,
    CategoryParentId INTEGER
);
