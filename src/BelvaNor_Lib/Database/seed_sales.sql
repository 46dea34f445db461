-- Lookup values that References_BL.FillReferencesControl lists; group 26 = discount limitation types (122 = unlimited)
CREATE TABLE "Reference" (
  "Id" integer PRIMARY KEY,
  "ReferenceGroupId" integer NOT NULL,
  "LangId" integer NOT NULL,
  "Name" text,
  "DisplayOrder" integer NOT NULL
);

INSERT INTO "Reference" ("Id", "ReferenceGroupId", "LangId", "Name", "DisplayOrder") VALUES
  (122, 26, 1, 'Unlimited', 1),
  (123, 26, 1, 'N times only', 2),
  (124, 26, 1, 'N times per customer', 3);
