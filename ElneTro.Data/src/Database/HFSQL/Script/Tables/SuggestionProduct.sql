CREATE TABLE IF NOT EXISTS BorneSuggestionProduct (
    ProductId INTEGER,
    SuggestionId INTEGER,
    PRIMARY KEY (ProductId, SuggestionId)
);
