-- Transcript rates move to named groups of dated rate schedules (JSON, in cents); the known federal schedules are seeded.
PRAGMA foreign_keys = 0;

DROP TABLE "TranscriptRates";

CREATE TABLE "TranscriptRateGroups" (
    "Id" TEXT NOT NULL CONSTRAINT "PK_TranscriptRateGroups" PRIMARY KEY,
    "IsActive" INTEGER NOT NULL,
    "IsKnown" INTEGER NOT NULL,
    "Jurisdiction" TEXT NULL,
    "Name" TEXT NULL
);
CREATE TABLE "TranscriptRates" (
    "Id" TEXT NOT NULL CONSTRAINT "PK_TranscriptRates" PRIMARY KEY,
    "TranscriptRateGroupId" TEXT NULL,
    "EndDateUtc" TEXT NULL,
    "IsKnown" INTEGER NOT NULL,
    "Kind" TEXT NULL,
    "Name" TEXT NULL,
    "StartDateUtc" TEXT NULL,
    "Value" TEXT NULL,
    CONSTRAINT "FK_TranscriptRates_TranscriptRateGroups_TranscriptRateGroupId" FOREIGN KEY ("TranscriptRateGroupId") REFERENCES "TranscriptRateGroups" ("Id") ON DELETE CASCADE
);
CREATE INDEX "IX_TranscriptRates_TranscriptRateGroupId" ON "TranscriptRates" ("TranscriptRateGroupId");

PRAGMA foreign_keys = 1;

INSERT INTO "TranscriptRateGroups" ("Id", "Name", "IsKnown", "IsActive", "Jurisdiction") VALUES ('3f1c2a90-0d4e-4b7a-9c61-2e8d5a7b1f01', 'Federal (Judicial Conference)', 1, 1, 'federal');
INSERT INTO "TranscriptRates" ("Id", "TranscriptRateGroupId", "Name", "IsKnown", "StartDateUtc", "EndDateUtc", "Kind", "Value") VALUES ('8b7e6d10-1a2b-4c3d-8e4f-5a6b7c8d9e01', '3f1c2a90-0d4e-4b7a-9c61-2e8d5a7b1f01', 'Federal rates 2007', 1, '2007-11-01 00:00:00+00:00', '2023-10-01 00:00:00+00:00', 'federal1', '{"30-Day_c0":365,"30-Day_c1":90,"30-Day_c2":60,"14-Day_c0":425,"14-Day_c1":90,"14-Day_c2":60,"7-Day_c0":485,"7-Day_c1":90,"7-Day_c2":60,"3-Day_c0":545,"3-Day_c1":105,"3-Day_c2":75,"Next-Day_c0":605,"Next-Day_c1":120,"Next-Day_c2":90,"2-Hour_c0":725,"2-Hour_c1":120,"2-Hour_c2":90,"Realtime_1f":305,"Realtime_2f":305,"Realtime_5f":305}');
INSERT INTO "TranscriptRates" ("Id", "TranscriptRateGroupId", "Name", "IsKnown", "StartDateUtc", "EndDateUtc", "Kind", "Value") VALUES ('8b7e6d10-1a2b-4c3d-8e4f-5a6b7c8d9e02', '3f1c2a90-0d4e-4b7a-9c61-2e8d5a7b1f01', 'Federal rates 2023', 1, '2023-10-01 00:00:00+00:00', NULL, 'federal1', '{"30-Day_c0":440,"30-Day_c1":110,"30-Day_c2":75,"14-Day_c0":510,"14-Day_c1":110,"14-Day_c2":75,"7-Day_c0":585,"7-Day_c1":110,"7-Day_c2":75,"3-Day_c0":655,"3-Day_c1":130,"3-Day_c2":90,"Next-Day_c0":730,"Next-Day_c1":145,"Next-Day_c2":110,"2-Hour_c0":875,"2-Hour_c1":145,"2-Hour_c2":110,"Realtime_1f":365,"Realtime_2f":255,"Realtime_5f":185}');
