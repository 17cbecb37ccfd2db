-- Local (per machine) options: JSON values by key. The version row starts below 3 so that the legacy XML options are imported once.
CREATE TABLE "LocalConfiguration" (
    "Key" TEXT NOT NULL CONSTRAINT "PK_LocalConfiguration" PRIMARY KEY,
    "Value" TEXT NULL
);
INSERT INTO "LocalConfiguration" ("Key", "Value") VALUES ('__LocalOptionsVersion', '0');
