-- Category 37 holds the products of the home page blocks (AllProduct and ProductArea ask for it by id).
INSERT INTO "Category" ("Id", "ParentCategoryId", "IncludeInTopMenu", "Published", "ShowOnHomePage", "DisplayOrder", "CreatedOnUtc", "UpdatedOnUtc")
VALUES (37, 0, false, true, true, 0, now(), now());
INSERT INTO "CategoryLanguage" ("CategoryID", "LanguageID", "CategoryName") VALUES (37, 2, 'Featured');
SELECT setval(pg_get_serial_sequence('"Category"', 'Id'), (SELECT max("Id") FROM "Category"));
